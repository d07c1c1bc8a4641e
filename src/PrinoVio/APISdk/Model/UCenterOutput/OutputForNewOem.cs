/*
 * Response with a replacement OEM value, which starts as a built-in non-empty default.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForNewOem : OutputBase
    {
        /// <summary>
        /// 新OEM
        /// </summary>
        public string NewOem = "553ef1349aa9e82922a664f5c7adfaac";
    }
}
