namespace PrinoVio.APISdk.Model.UCenterOutput
{
    /// <summary>
    /// All four fields are strings, ExpiryTime included, so callers must parse the date themselves.
    /// </summary>
    public class OutputForOpenValideAPI : OutputBase
    {
        /// <summary>
        /// 皇家帐号类型
        /// </summary>
        public string UserType = "";
        /// <summary>
        /// （皇家过期时间）
        /// </summary>
        public string ExpiryTime = "";
        /// <summary>
        /// 系列内部ID
        /// </summary>
        public string SeriesInnerID = "";
        /// <summary>
        /// 备注信息
        /// </summary>
        public string Remark = "";

    }
}
