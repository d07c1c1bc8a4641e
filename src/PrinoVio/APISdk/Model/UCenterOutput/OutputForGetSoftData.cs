/*
 * Software settings response: ExcuteCode plus a string-to-string dictionary that starts empty
 * rather than null.
 */
using System.Collections.Generic;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForGetSoftData : OutputBase
    {
        /// <summary>
        /// 常值在线帐户设置
        /// </summary>
        public Dictionary<string,string> SoftData = new Dictionary<string, string>();
    }
}
