namespace CodeTitans.JSon
{
    /// <summary>
    /// JSON writer that IJSonWritable objects serialize themselves into.
    /// </summary>
    public interface IJSonWriter
    {
    }
}
