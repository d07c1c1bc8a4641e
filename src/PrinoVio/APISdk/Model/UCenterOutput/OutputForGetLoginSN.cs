namespace PrinoVio.APISdk.Model.UCenterOutput
{
    /// <summary>
    /// Account name and login number, both empty when the reply omits them.
    /// </summary>
    public class OutputForGetLoginSN : OutputBase
    {
        /// <summary>
        /// 账号
        /// </summary>
        public string UserName = "";
        /// <summary>
        /// 登录号
        /// </summary>
        public string LoginSN = "";
    }
}
