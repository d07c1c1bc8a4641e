namespace CodeTitans.JSon
{
    using System;
    using System.Collections;

    /// <summary>
    /// Interface exposing basic JSON handling. Particular items (eg. Array Item) will expose more methods directly 
    /// related to its type.
    /// </summary>
    public interface IJSonWriterItem : IDisposable
    {
        /// <summary>
        /// Creates instance of new object and writes it to JSON writer.
        /// </summary>
        /// <returns>Instance of IJSonWriterObjectItem that will give access to write method of objects.</returns>
        IJSonWriterObjectItem WriteObject();

        /// <summary>
        /// Creates instance of new named object and writes it to JSON writer.
        /// </summary>
        /// <param name="name">Name of the object's member.</param>
        /// <returns>Instance of IJSonWriterObjectItem that will give access to write method of objects.</returns>
        IJSonWriterObjectItem WriteObject(string name);

        /// <summary>
        /// Creates instance of new array and writes it to JSON writer.
        /// </summary>
        /// <returns>Instance of IJSonWriterArrayItem that will give access to write method of arrays.</returns>
        IJSonWriterArrayItem WriteArray();

        /// <summary>
        /// Creates instance of new named array and writes it to JSON writer.
        /// </summary>
        /// <param name="name">Name of the array's member.</param>
        /// <returns>Instance of IJSonWriterArrayItem that will give access to write method of arrays.</returns>
        IJSonWriterArrayItem WriteArray(string name);
        
        /// <summary>
        /// Serializes data from enumerable interface and writes it to JSON writer.
        /// </summary>
        /// <param name="array">Array of items to be serialized.</param>
        void Write(IEnumerable array);

        /// <summary>
        /// Serializes data from dictionary interface and writes it to JSON writer.
        /// </summary>
        /// <param name="dictionary">Dictionary of key & items to be serialized.</param>
        void Write(IDictionary dictionary);

        /// <summary>
        /// Uses <see cref="IJSonWritable"/> interface to ask for writing serialized data into JSON writer.
        /// </summary>
        /// <param name="o">Object to be serialized.</param>
        void Write(IJSonWritable o);

        /// <summary>
        /// Writes an object of any type. Overloads are chosen from the static type at compile time,
        /// so a value typed as object always binds here, even if it is enumerable, a dictionary or
        /// IJSonWritable. Any choice based on the runtime type has to be made inside this method. A
        /// string argument binds to Write(IEnumerable) instead, because string implements
        /// IEnumerable. A type that implements both IJSonWritable and IEnumerable makes the call
        /// ambiguous.
        /// </summary>
        void Write(object o);
    }
}
