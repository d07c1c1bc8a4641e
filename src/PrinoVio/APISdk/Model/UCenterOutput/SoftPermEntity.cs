namespace PrinoVio.APISdk.Model.UCenterOutput
{
    /// <summary>
    /// One permission entry in OutputForUpdateAPI.SoftPerm. Every field is a string, so
    /// WhetherLogin and MaxSubObjectCount must be parsed before numeric use.
    /// </summary>
    public class SoftPermEntity
    {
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
        /// 硬件数限制
        /// </summary>
        public string MaxSubObjectCount = "0";
    }
}
