/*
 * Server-time response: ExcuteCode plus the server's current time as text.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutpuForTime : OutputBase
    {
        /// <summary>
        /// 服务器当前时间
        /// </summary>
        public string ServerDateTime = "";
    }
}
