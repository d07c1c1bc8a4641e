/*
 * Base for UCenter responses: holds ExcuteCode, which stays Default until something sets it.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputBase
    {
        /// <summary>
        /// 操作编码
        /// </summary>
        public EnumData.Enum_ExcuteCode ExcuteCode
        {
            set;
            get;
        } = EnumData.Enum_ExcuteCode.Default;

        
    }
}
