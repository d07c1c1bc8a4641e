namespace CodeTitans.JSon
{
    /// <summary>
    /// Provides basic functionality for serializing and deserializing own types to/from JSON.
    /// </summary>
    public interface IJSonReadable
    {
        /// <summary>
        /// Deserializes an object from JSON.
        /// </summary>
        /// <param name="input">JSON node to be deserialized from.</param>
        void Read(IJSonObject input);
    }
}
