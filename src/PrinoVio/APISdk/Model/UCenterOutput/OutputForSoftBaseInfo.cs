/*
 * Software base-info response: ExcuteCode plus a list of SoftBaseAttribute key/value pairs, empty
 * by default.
 */
using PrinoVio.APISdk.Model.UCenterOutput.ChildNode;
using System.Collections.Generic;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForSoftBaseInfo : OutputBase
    {
        /// <summary>
        /// 基本列表信息
        /// </summary>
        public List<SoftBaseAttribute> listSoftAttr = new List<SoftBaseAttribute>();
    }
}
