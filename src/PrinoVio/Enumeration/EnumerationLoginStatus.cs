namespace PrinoVio.Enumeration
{
    /// <summary>
    /// Login outcome, where OK is 1 and each failure has its own negative value.
    /// </summary>
    public enum EnumerationLoginStatus
    {
        OK = 1,
        UserNameEmpty = -1,
        PasswordEmpty = -2,
        UserNameOrPasswordError = -3,
        Repeat = -4,
        TimeOut = -5,
        UnknownError = -6,
    }
}
