namespace PrinoVio.Enumeration
{
    /// <summary>
    /// Reasons passed to the LoginOut event and the LoginOutHandle delegate when a session ends.
    /// </summary>
    public enum EnumerationOutCauses
    {
        TimeEnd = 1001,
        IsOutOfTestTime = 1107,

        UserNameOrPasswordError = 2001,
        LinkLost = 3001,
        SqueezedByOtherUser = 4001,
    }
}
