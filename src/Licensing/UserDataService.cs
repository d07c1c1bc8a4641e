/*
 * A thin static front for user and software data calls. Each method passes its arguments straight
 * to ServerDataUtil and returns the service's result unchanged, with no error handling, so
 * exceptions reach the caller. SoftID is a stored value that starts at -1.
 */
namespace Licensing
{
    using PrinoVio;
    using PrinoVio.APISdk.Model.UCenterOutput;
    using PrinoVio.APISdk.ServiceAPI;
    using PrinoVio.Enumeration;
    using System.Collections.Generic;

    internal static class UserDataService
    {
        // Fields
        private static int softId = -1;

        // Properties
        public static int SoftID
        {
            get
            {
                return softId;
            }
            set
            {
                softId = value;
            }
        }

        // Methods
        public static OutputForSetUserData SaveUserData(int softIdValue, string userName, string sceneName, string loginUid, Dictionary<string, string> data)
        {
            return ServerDataUtil.SaveUserData(softIdValue, userName, sceneName, loginUid, data);
        }

        public static OutputForGetUserData GetUserData(string userName, string sceneName, int softIdValue, string loginUid)
        {
            return ServerDataUtil.GetUserData(userName, sceneName, softIdValue, loginUid);
        }

        public static OutputForSoftBaseInfo GetSoftData(string userName, string loginUid, int softIdValue)
        {
            // The argument order differs between the two calls: this method takes loginUid before
            // the id, while ServerDataUtil.GetSoftData receives the id before loginUid.
            return ServerDataUtil.GetSoftData(userName, softIdValue, loginUid);
        }
    }
}
