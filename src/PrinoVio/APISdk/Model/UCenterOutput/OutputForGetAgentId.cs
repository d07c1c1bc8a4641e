/*
 * Agent lookup response: an integer agent ID and a registration link.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForGetAgentId : OutputBase
    {
        public int AgentId { get; set; }

        public string RegLink { get; set; }
    }
}
