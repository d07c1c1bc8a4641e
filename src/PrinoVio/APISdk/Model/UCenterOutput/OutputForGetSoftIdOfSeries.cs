/*
 * Response naming the current software ID within a series, empty by default.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForGetSoftIdOfSeries : OutputBase
    {
        /// <summary>
        /// 当前软件ID
        /// </summary>
        public string CurrSoftID = "";
    }
}
