namespace Visitors
{
    /// <summary>
    /// A JSON object handed to IValueVisitor.VisitObject.
    /// </summary>
    internal class JsonObjectNode
    {
    }
}
