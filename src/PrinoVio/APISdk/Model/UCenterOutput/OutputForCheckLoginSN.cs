/*
 * Response carrying the previously detected user ID, which starts as the text "0".
 */
using PrinoVio.APISdk.Model.UCenterOutput;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForCheckLoginSN : OutputBase
    {
        /// <summary>
        /// 检测到的上次的用户ID
        /// </summary>
        public string UserID = "0";
    }
}
