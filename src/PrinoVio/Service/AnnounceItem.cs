/*
 * Public-field record for one announcement: its text, a pop-up flag kept as a string, and a link.
 */
namespace PrinoVio.Service
{
    public class AnnounceItem
    {
        public string Context;
        public string isPop;
        public string Url;
    }
}
