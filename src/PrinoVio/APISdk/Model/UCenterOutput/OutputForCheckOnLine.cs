/*
 * Online-check response: ExcuteCode plus a free-text remark.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForCheckOnLine : OutputBase
    {

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark = "";
    }
}
