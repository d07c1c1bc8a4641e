/*
 * Response for saving user data, carrying the interface's result message.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForSetUserData : OutputBase
    {
        /// <summary>
        /// 接口结果消息
        /// </summary>
        public string OutMsg = "";
    }
}
