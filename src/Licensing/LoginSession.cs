/*
 * Holds one login's state as public fields that LoginManager fills in and its threads read. The
 * defaults describe no login: empty strings, SoftId -1 and an ExpireTime of MinValue, which any
 * current time already exceeds.
 */
using PrinoVio.Enumeration;
using System;

namespace Licensing
{
    internal class LoginSession
    {
        // Fields
        public string UserName = "";
        public string Password = "";
        public EnumerationUserType UserType = EnumerationUserType.Test;
        public DateTime ExpireTime = DateTime.MinValue;
        public int SoftId = -1;
        public string SubscribeStatus = "-1";
        public string VerifyCode = "";
        public string TokenKey = "";
        public string LoginUid = "";
        public string AgentId = "0";
        public string SeriesInnerId = "";
        public string SqueezedRemark = "";
        public string LastLoginIp = "";
        public string LastLoginTime = "";
        public string PreSaleLink = "";
        public string CustomServiceLink = "";

        // Constructors
        public LoginSession()
        {
        }
    }
}
