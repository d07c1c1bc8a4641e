namespace Parsing
{
    /// <summary>
    /// Each member's value equals the number its name spells, from 0 to 5.
    /// </summary>
    internal enum ScanResult : int
    {
        Zero = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5
    }
}
