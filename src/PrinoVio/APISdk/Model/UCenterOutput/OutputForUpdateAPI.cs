using System.Collections.Generic;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    /// <summary>
    /// Full reply of the update call. Times and SubscribeStatus are raw strings here, unlike the
    /// int status in OutputForWeiXinSubcribeStatu. AgentID defaults to "0", other strings to empty.
    /// SoftPerm maps keys to SoftPermEntity and starts empty.
    /// </summary>
    public class OutputForUpdateAPI : OutputBase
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
        /// 账号ID
        /// </summary>
        public string LoginUID = "";

        /// <summary>
        /// 系列权限
        /// </summary>
        public Dictionary<string, SoftPermEntity> SoftPerm = new Dictionary<string, SoftPermEntity>();

        /// <summary>
        /// 代理ID
        /// </summary>
        public string AgentID = "0";

        /// <summary>
        /// 灯塔设备码
        /// </summary>
        public string DeviceCode = "";  

        /// <summary>
        /// 最后一次登录的IP
        /// </summary>
        public string LastLoginIP = "";

        /// <summary>
        /// 最后一次登录的时间
        /// </summary>
        public string LastLoginTime = "";

        /// <summary>
        /// 售前链接
        /// </summary>
        public string PreSaleLinkInfo = "";

        /// <summary>
        /// 客服链接
        /// </summary>
        public string CustomServiceLinkInfo = "";
    }
}
