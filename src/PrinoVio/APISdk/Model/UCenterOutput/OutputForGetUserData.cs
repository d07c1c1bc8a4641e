/*
 * User-data response: ExcuteCode plus a string-keyed settings dictionary that starts empty, not
 * null.
 */
using System.Collections.Generic;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForGetUserData : OutputBase
    {
        /// <summary>
        /// 在线帐户设置
        /// </summary>
        public Dictionary<string,string> UserData = new Dictionary<string, string>();
    }
}
