/*
 * One entry pairing a NationalID and an optional ChapID with a FormTemplateID.
 */
namespace GALBENO.API.Subscriptions.Client.NetCore.Domain
{
    public class SubscriberFormTemplateClientMap
    {
        public int NationalID { get; set; }

        public int? ChapID { get; set; }
        public int FormTemplateID { get; set; }
    }
}
