namespace CodeTitans.JSon
{
    using System;

    /// <summary>
    /// JSON Object of name/value pairs handler.
    /// </summary>
    public interface IJSonWriterObjectItem : IJSonWriterItem
    {
        /// <summary>
        /// Writes a member of defined type/value as a named value.
        /// </summary>
        /// <param name="name">Name of the member to be serialized.</param>
        /// <param name="value">Value of the member to be serialized.</param>
        void WriteMember(string name, DBNull value);

        /// <summary>
        /// Writes a member of defined type/value as a named value.
        /// </summary>
        /// <param name="name">Name of the member to be serialized.</param>
        /// <param name="value">Value of the member to be serialized.</param>
        void WriteMember(string name, string value);

        /// <summary>
        /// Writes a member of defined type/value as a named value.
        /// </summary>
        /// <param name="name">Name of the member to be serialized.</param>
        /// <param name="value">Value of the member to be serialized.</param>
        void WriteMember(string name, int value);

        /// <summary>
        /// Writes a member of defined type/value as a named value.
        /// </summary>
        /// <param name="name">Name of the member to be serialized.</param>
        /// <param name="value">Value of the member to be serialized.</param>
        void WriteMember(string name, long value);

        /// <summary>
        /// Writes a member of defined type/value as a named value.
        /// </summary>
        /// <param name="name">Name of the member to be serialized.</param>
        /// <param name="value">Value of the member to be serialized.</param>
        void WriteMember(string name, float value);

        /// <summary>
        /// Writes a member of defined type/value as a named value.
        /// </summary>
        /// <param name="name">Name of the member to be serialized.</param>
        /// <param name="value">Value of the member to be serialized.</param>
        void WriteMember(string name, double value);
        
        /// <summary>
        /// Writes a member of defined type/value as a named value.
        /// </summary>
        /// <param name="name">Name of the member to be serialized.</param>
        /// <param name="value">Value of the member to be serialized.</param>
        void WriteMember(string name, DateTime value);

        /// <summary>
        /// Writes a member of defined type/value as a named value.
        /// </summary>
        /// <param name="name">Name of the member to be serialized.</param>
        /// <param name="value">Value of the member to be serialized.</param>
        void WriteMember(string name, TimeSpan value);

        /// <summary>
        /// Writes a member of defined type/value as a named value.
        /// </summary>
        /// <param name="name">Name of the member to be serialized.</param>
        /// <param name="value">Value of the member to be serialized.</param>
        void WriteMember(string name, bool value);

        /// <summary>
        /// Writes a member of defined type/value as a named value.
        /// </summary>
        /// <param name="name">Name of the member to be serialized.</param>
        /// <param name="value">Value of the member to be serialized.</param>
        void WriteMember(string name, Guid value);

        /// <summary>
        /// Writes a null value as a named value.
        /// </summary>
        /// <param name="name">Name of the member to be serialized.</param>
        void WriteMemberNull(string name);

        /// <summary>
        /// Writes a member of defined type/value as a named value.
        /// </summary>
        /// <param name="name">Name of the member to be serialized.</param>
        void WriteMember(string name);
    }
}
