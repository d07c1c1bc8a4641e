namespace Parsing
{
    /// <summary>
    /// Outcome of a TextParser scan: Success is 0, and each failure has its own value up to 5.
    /// </summary>
    internal enum ScanResult : int
    {
        Success = 0,
        EndOfInput = 1,
        UnicodeTooShort = 2,
        UnicodeTooLong = 3,
        InvalidEscape = 4,
        NewLineInString = 5
    }
}
