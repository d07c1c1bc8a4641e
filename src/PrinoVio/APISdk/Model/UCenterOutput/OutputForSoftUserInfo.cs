/*
 * Empty model that, unlike its siblings, does not derive from OutputBase.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForSoftUserInfo
    {
    }
}
