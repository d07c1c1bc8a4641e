namespace PrinoVio.APISdk.Model.UCenterOutput
{
    /// <summary>
    /// Permission entry for the Box reply. IsOemAgent is "0" or "1" and defaults to "1" when
    /// missing.
    /// </summary>
    public class SoftPermEntityForBox
    {
        /// <summary>
        /// 软件ID
        /// </summary>
        public string SoftID = "";

        /// <summary>
        /// 软件名称
        /// </summary>
        public string SoftName = "";
        
        /// <summary>
        /// 过期时间
        /// </summary>
        public string ExpiryTime = "";

        /// <summary>
        /// 客户类型
        /// </summary>
        public string ProUser = "";

        /// <summary>
        /// 是否是OEM代理 0代表不是，1表示是
        /// </summary>
        public string IsOemAgent = "1";
    }
}
