namespace PrinoVio.Enumeration
{
    /// <summary>
    /// User kinds: Test is 255, while an ordinary User is 0, the default value.
    /// </summary>
    public enum EnumerationUserType
    {
        Test = 255,
        User = 0,
        VIP = 1
    }
}
