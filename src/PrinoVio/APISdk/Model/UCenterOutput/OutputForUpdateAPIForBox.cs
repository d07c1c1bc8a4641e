using System.Collections.Generic;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    /// <summary>
    /// Reduced form of OutputForUpdateAPI. SoftPerm holds SoftPermEntityForBox entries, and it has
    /// no account, agent, device or link fields.
    /// </summary>
    public class OutputForUpdateAPIForBox : OutputBase
    {
        /// <summary>
        /// API返回的服务器时间
        /// </summary>
        public string ServerTime = "";

        /// <summary>
        /// 微信关注状态
        /// </summary>
        public string SubscribeStatus = "";

        /// <summary>
        /// 验证码
        /// </summary>
        public string VerifyCode = "";

        /// <summary>
        /// token值
        /// </summary>
        public string Tokenkey = "";

        /// <summary>
        /// 系列权限
        /// </summary>
        public Dictionary<string, SoftPermEntityForBox> SoftPerm = new Dictionary<string, SoftPermEntityForBox>();
    }
}
