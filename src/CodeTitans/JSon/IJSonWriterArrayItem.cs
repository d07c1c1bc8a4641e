namespace CodeTitans.JSon
{
    /// <summary>
    /// JSON Array handler.
    /// </summary>
    public interface IJSonWriterArrayItem : IJSonWriterItem
    {
    }
}
