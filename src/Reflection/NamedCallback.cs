/*
 * Pairs a key string with the setter delegate used for that key.
 */
namespace Reflection
{
    internal struct NamedCallback
    {
        public string Key;

        public SerializerDelegates.SetterDelegate Setter;
    }
}
