/*
 * Holds one key/value attribute pair, as listed by OutputForSoftBaseInfo.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput.ChildNode
{
    public class SoftBaseAttribute
    {
        public string dKey { get; set; }

        public string dValue { get; set; }  
    }
}
