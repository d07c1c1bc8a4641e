namespace PrinoVio.APISdk.Model.UCenterOutput.Mobile
{
    /// <summary>
    /// Carries one SoftPermEntity's fields, without MaxSubObjectCount, directly on the reply, plus
    /// the login UID. WhetherLogin defaults to "0".
    /// </summary>
    public class OutputForMobileUpdateAPI : OutputBase
    {
        /// <summary>
        /// API返回的服务器时间
        /// </summary>
        public string ServerTime = "";

        /// <summary>
        /// 过期时间
        /// </summary>
        public string ExpiryTime = "";

        /// <summary>
        /// 客户类型
        /// </summary>
        public string ProUser = "";

        /// <summary>
        /// 登录状态
        /// </summary>
        public string WhetherLogin = "0";

        /// <summary>
        /// 系列内部ID
        /// </summary>
        public string SeriesInnerID = "";

        /// <summary>
        /// 用户登录的唯一ID
        /// </summary>
        public string UID = "";
    }
}
