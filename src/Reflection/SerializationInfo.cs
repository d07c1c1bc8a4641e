/*
 * Holds reflection metadata for serialization: value, key and item types, getter and setter
 * delegates, generic arguments, an alias, a kind, access flags, and nullable, read-only and
 * ignored markers.
 */
using System;

namespace Reflection
{
    internal struct SerializationInfo
    {
        public Type ValueType;

        public Type KeyType;

        public Type ItemType;

        public SerializerDelegates.GetterDelegate Getter;

        public SerializerDelegates.SetterDelegate Setter;

        public Type[] GenericArguments;

        public string Alias;

        public MemberKind Kind;

        public AccessFlags Access;

        public bool IsNullable;

        public bool IsReadOnly;

        public bool IsIgnored;
    }
}
