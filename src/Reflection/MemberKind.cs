namespace Reflection
{
    /// <summary>
    /// The kind of member that a SerializationInfo describes.
    /// </summary>
    internal enum MemberKind : int
    {
    }
}
