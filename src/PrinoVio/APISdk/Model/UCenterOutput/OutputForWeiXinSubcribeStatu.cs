/*
 * WeChat subscription status response: a verification code plus an integer status. WeiXinAPIUtil
 * presets the status to -1 on its failure paths.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForWeiXinSubcribeStatu : OutputBase
    {
        /// <summary>
        /// 验证码
        /// </summary>
        public string VeryfyCode { get; set; } = "";
        /// <summary>
        /// 关注状态
        /// </summary>
        public int SubScribeStatus { get; set; }
    }
}
