/*
 * Holds the server location that LoginManager and AppConfigManager set and StopThreads checks. It
 * starts as Remote, and ResetServerLocation sets it back to Remote.
 */
using PrinoVio;
using PrinoVio.Enumeration;

namespace Licensing
{
    internal static class ServerSettings
    {
        // Fields
        public static EnumerationServerLoc CurrentLocation = EnumerationServerLoc.Remote;

        // Methods
        public static void ResetServerLocation(string[] args, int value)
        {
            CurrentLocation = EnumerationServerLoc.Remote;
        }

        public static void Initialize()
        {
        }
    }
}
