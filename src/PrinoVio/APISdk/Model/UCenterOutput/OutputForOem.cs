/*
 * OEM settings response: a two-level dictionary mapping an outer key to an inner key/value map,
 * initially empty.
 */
using System.Collections.Generic;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForOem : OutputBase
    {
        /// <summary>
        /// 皇台表OEM设置
        /// </summary>
        public Dictionary<string,Dictionary<string, string>> dictOemSetting = new Dictionary<string, Dictionary<string, string>>();
    }
}
