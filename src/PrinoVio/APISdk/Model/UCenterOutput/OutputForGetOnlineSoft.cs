/*
 * Online-software response that adds no members and carries only ExcuteCode.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForGetOnlineSoft : OutputBase
    {

    }
}
