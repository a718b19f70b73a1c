/*
 * One client mapping entry from the ClientMappingsRs list: TheirVal and OurVal paired under a key
 * type and a type, each given as an id plus a description.
 */
namespace GALBENO.API.Subscriptions.Client.NetCore.Domain
{
    public class ClientMap
    {
        public long ClientMapID { get; set; }
        public string TheirVal { get; set; }
        public string OurVal { get; set; }
        public int KeyTypeID { get; set; }
        public string KeyTypeDesc { get; set; }
        public int TypeID { get; set; }
        public string TypeDesc { get; set; }
        public int KeyValue { get; set; }
        public string MapTarget { get; set; }

    }

}
