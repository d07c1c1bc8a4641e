/*
 * Check-login response for mobile clients, adding the server time to ExcuteCode.
 */
using PrinoVio.APISdk.Model.UCenterOutput;

namespace PrinoVio.APISdk.Model.UCenterOutput.Mobile
{
    public class OutputForAppCheckLogin : OutputBase
    {
        /// <summary>
        /// 服务器时间
        /// </summary>
        public string ServerTime = "";
    }
}
