namespace CodeTitans.JSon
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Base object interface for all items handled by reader, writer and explorer.
    /// </summary>
    public interface IJSonObject
    {
        // ----- VALUE PROPERTIES -----

        /// <summary>
        /// Gets the string type value.
        /// </summary>
        string StringValue { get; }

        /// <summary>
        /// Gets the int type value.
        /// </summary>
        int Int32Value { get; }

        /// <summary>
        /// Gets the unsigned int type value.
        /// </summary>
        uint UInt32Value { get; }

        /// <summary>
        /// Gets the long type value.
        /// </summary>
        long Int64Value { get; }

        /// <summary>
        /// Gets the unsigned long type value.
        /// </summary>
        ulong UInt64Value { get; }

        /// <summary>
        /// Gets the float type value.
        /// </summary>
        float SingleValue { get; }

        /// <summary>
        /// Gets the double type value.
        /// </summary>
        double DoubleValue { get; }

        /// <summary>
        /// Gets the DateTime type value.
        /// </summary>
        DateTime DateTimeValue { get; }

        /// <summary>
        /// Gets the TimeSpan type value.
        /// </summary>
        TimeSpan TimeSpanValue { get; }

        /// <summary>
        /// Gets the bool type value.
        /// </summary>
        bool BooleanValue { get; }

        /// <summary>
        /// Gets the Guid type value.
        /// </summary>
        Guid GuidValue { get; }

        /// <summary>
        /// Gets a value indicating whether the value of this node is null.
        /// </summary>
        bool IsNull { get; }

        /// <summary>
        /// Gets a value indicating whether the value of this node is true.
        /// </summary>
        bool IsTrue { get; }

        /// <summary>
        /// Gets a value indicating whether the value of this node is false.
        /// </summary>
        bool IsFalse { get; }

        /// <summary>
        /// Gets a value indicating whether IJSonObject can be enumerated.
        /// </summary>
        bool IsEnumerable { get; }

        // ----- CONVERSION -----

        /// <summary>
        /// Converts IJSonObject to object.
        /// </summary>
        /// <returns>Converted object or object of type JSonObject.</returns>
        object ObjectValue { get; }


        // ----- ARRAY SUPPORT -----

        /// <summary>
        /// Gets the length of the array.
        /// </summary>
        int Length { get; }

        /// <summary>
        /// Returns the array element value by specifying index.
        /// </summary>
        /// <param name="index">Zero-based index of the element to be returned within the array.</param>
        /// <returns>JSonObject positioned on the element.</returns>
        IJSonObject this[int index] { get; }

        /// <summary>
        /// Enumerates IJSonObject through collection of indexed values.
        /// </summary>
        IEnumerable<IJSonObject> ArrayItems { get; }

        // ----- ATTRIBUTE SUPPORT -----

        /// <summary>
        /// Returns the number of JSON attributes.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Returns the attribute value by specifying its name.
        /// </summary>
        /// <param name="name">Name of the attribtue.</param>
        /// <returns>IJSonObject positioned on the attribute.</returns>
        IJSonObject this[string name] { get; }

        /// <summary>
        /// Returns the attribute value by specifying its name.
        /// </summary>
        /// <param name="name">Name of the attribtue.</param>
        /// <param name="defaultValue">Value to be returned if attribute is not found.</param>
        /// <returns>IJSonObject positioned on the attribute. If no attribute is available under specified name,
        /// returns value from <c>defaultValue</c> parameter.</returns>
        IJSonObject this[string name, IJSonObject defaultValue] { get; }

        /// <summary>
        /// Returns the attribute value by specifying its name.
        /// </summary>
        /// <param name="name">Name of the attribtue.</param>
        /// <param name="defaultValue">Value to be returned if attribute is not found.</param>
        /// <returns>IJSonObject positioned on the attribute. If no attribute is available under specified name,
        /// returns value from <c>defaultValue</c> parameter.</returns>
        IJSonObject this[string name, string defaultValue] { get; }

        /// <summary>
        /// Returns the attribute value by specifying its name. As with the overload taking a string
        /// default, a node built from defaultValue is returned when no attribute has this name. The
        /// asJSonSerializedObject flag selects how the defaultValue string is turned into that
        /// node. A missing attribute and one that holds the default value look the same to the
        /// caller, so use Contains when the difference matters.
        /// </summary>
        IJSonObject this[string name, string defaultValue, bool asJSonSerializedObject] { get; }

        /// <summary>
        /// Returns the attribute value by specifying its name.
        /// </summary>
        /// <param name="name">Name of the attribtue.</param>
        /// <param name="defaultValue">Value to be returned if attribute is not found.</param>
        /// <returns>IJSonObject positioned on the attribute. If no attribute is available under specified name,
        /// returns value from <c>defaultValue</c> parameter.</returns>
        IJSonObject this[string name, int defaultValue] { get; }

        /// <summary>
        /// Returns the attribute value by specifying its name.
        /// </summary>
        /// <param name="name">Name of the attribtue.</param>
        /// <param name="defaultValue">Value to be returned if attribute is not found.</param>
        /// <returns>IJSonObject positioned on the attribute. If no attribute is available under specified name,
        /// returns value from <c>defaultValue</c> parameter.</returns>
        IJSonObject this[string name, long defaultValue] { get; }

        /// <summary>
        /// Returns the attribute value by specifying its name.
        /// </summary>
        /// <param name="name">Name of the attribtue.</param>
        /// <param name="defaultValue">Value to be returned if attribute is not found.</param>
        /// <returns>IJSonObject positioned on the attribute. If no attribute is available under specified name,
        /// returns value from <c>defaultValue</c> parameter.</returns>
        IJSonObject this[string name, float defaultValue] { get; }

        /// <summary>
        /// Returns the attribute value by specifying its name.
        /// </summary>
        /// <param name="name">Name of the attribtue.</param>
        /// <param name="defaultValue">Value to be returned if attribute is not found.</param>
        /// <returns>IJSonObject positioned on the attribute. If no attribute is available under specified name,
        /// returns value from <c>defaultValue</c> parameter.</returns>
        IJSonObject this[string name, double defaultValue] { get; }

        /// <summary>
        /// Returns the attribute value by specifying its name.
        /// </summary>
        /// <param name="name">Name of the attribtue.</param>
        /// <param name="defaultValue">Value to be returned if attribute is not found.</param>
        /// <returns>IJSonObject positioned on the attribute. If no attribute is available under specified name,
        /// returns value from <c>defaultValue</c> parameter.</returns>
        IJSonObject this[string name, DateTime defaultValue] { get; }

        /// <summary>
        /// Returns the attribute value by specifying its name.
        /// </summary>
        /// <param name="name">Name of the attribtue.</param>
        /// <param name="defaultValue">Value to be returned if attribute is not found.</param>
        /// <returns>IJSonObject positioned on the attribute. If no attribute is available under specified name,
        /// returns value from <c>defaultValue</c> parameter.</returns>
        IJSonObject this[string name, TimeSpan defaultValue] { get; }

        /// <summary>
        /// Returns the attribute value by specifying its name.
        /// </summary>
        /// <param name="name">Name of the attribtue.</param>
        /// <param name="defaultValue">Value to be returned if attribute is not found.</param>
        /// <returns>IJSonObject positioned on the attribute. If no attribute is available under specified name,
        /// returns value from <c>defaultValue</c> parameter.</returns>
        IJSonObject this[string name, Guid defaultValue] { get; }

        /// <summary>
        /// Returns the attribute value by specifying its name.
        /// </summary>
        /// <param name="name">Name of the attribtue.</param>
        /// <param name="defaultValue">Value to be returned if attribute is not found.</param>
        /// <returns>IJSonObject positioned on the attribute. If no attribute is available under specified name,
        /// returns value from <c>defaultValue</c> parameter.</returns>
        IJSonObject this[string name, bool defaultValue] { get; }

        /// <summary>
        /// Gets a collection of attribute names.
        /// </summary>
        ICollection<string> Names { get; }

        /// <summary>
        /// Enumerates IJSonObject through collection of named values.
        /// </summary>
        IEnumerable<KeyValuePair<string, IJSonObject>> ObjectItems { get; }

        /// <summary>
        /// Converts IJSonObject to .NET type specified by <c>type</c> parameter.
        /// </summary>
        /// <param name="type">Type to be converted to.</param>
        /// <returns>Converted object.</returns>
        object ToValue(Type type);

        /// <summary>
        /// Converts IJSonObject to type specified as a method parameter.
        /// </summary>
        /// <typeparam name="T">Type to be converted to.</typeparam>
        /// <returns>Converted object.</returns>
        T ToObjectValue<T>();

        /// <summary>
        /// Indicates whether attribute under specified name exists.
        /// </summary>
        /// <param name="name">Attribute name.</param>
        /// <returns>True if attribute of specifeid name exists, false otherwise.</returns>
        bool Contains(string name);
    }
}
