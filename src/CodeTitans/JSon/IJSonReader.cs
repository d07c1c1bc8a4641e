namespace CodeTitans.JSon
{
    using System.IO;

    /// <summary>
    /// Base functionality for implementing JSON data readers into different runtime objects.
    /// </summary>
    public interface IJSonReader
    {
        /// <summary>
        /// Reads JSON data from <see cref="System.IO.TextReader"/>.
        /// </summary>
        /// <param name="input">Reader where input data will be read from.</param>
        /// <returns>Created object.</returns>
        object Read(TextReader input);

        /// <summary>
        /// Reads JSON data from string passed as method argument.
        /// </summary>
        /// <param name="input">A string with JSON data.</param>
        /// <returns>Created object.</returns>
        object Read(string input);

        /// <summary>
        /// Reads JSON data from <see cref="System.IO.TextReader"/> and returns created object wrapped into <see cref="CodeTitans.JSon.IJSonObject"/> object.
        /// </summary>
        /// <param name="input">Reader where input data will be read from.</param>
        /// <returns>Created object.</returns>
        IJSonObject ReadAsJSonObject(TextReader input);

        /// <summary>
        /// Reads JSON data from string passed as method argument and returns created object wrapped into <see cref="CodeTitans.JSon.IJSonObject"/> object.
        /// </summary>
        /// <param name="input">A string with JSON data.</param>
        /// <returns>Created object.</returns>
        IJSonObject ReadAsJSonObject(string input);
    }
}
