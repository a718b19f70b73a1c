/*
 * A name and a string value, both freely settable strings.
 */
namespace GALBENO.API.Subscriptions.Client.NetCore.Domain
{
    public class ApiParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }

    }

}
