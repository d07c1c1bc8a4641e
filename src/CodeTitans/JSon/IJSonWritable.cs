namespace CodeTitans.JSon
{
    /// <summary>
    /// Provides basic functionality for serializing and deserializing own types to/from JSON.
    /// </summary>
	public interface IJSonWritable
	{
        /// <summary>
        /// Serializes an object to JSON.
        /// </summary>
        /// <param name="output">JSON node where serialized object should be attached to.</param>
        void Write(IJSonWriter output);
	}
}
