namespace Reflection
{
    /// <summary>
    /// Reads or assigns one member of a target object.
    /// </summary>
    internal static class SerializerDelegates
    {
        public delegate object GetterDelegate(object target);

        public delegate void SetterDelegate(object target, object value);
    }
}
