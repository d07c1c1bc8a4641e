namespace PrinoVio.APISdk.Model.UCenterOutput
{
    /// <summary>
    /// Login-check reply. ServerTime and HUData are kept as the raw strings the service sends.
    /// </summary>
    public class OutputForCheckLogin : OutputBase
    {
        /// <summary>
        /// 服务器时间
        /// </summary>
        public string ServerTime = "";

        /// <summary>
        /// 检测锁定数据
        /// </summary>
        public string HUData = "";

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark = "";

        /// <summary>
        /// 详细说明
        /// </summary>
        public string Description = "";
    }
}
