namespace PrinoVio.Enumeration
{
    /// <summary>
    /// Server location; Remote, with the value 2, is the only named member.
    /// </summary>
    public enum EnumerationServerLoc
    {
        Remote = 2
    }
}
