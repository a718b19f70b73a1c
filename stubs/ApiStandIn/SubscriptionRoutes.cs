// Stand-in for the Subscriptions API: it answers from the rows of standin-data.json.
using GALBENO.API.Subscriptions.Client.NetCore.Domain;
using GALBENO.API.Subscriptions.Client.NetCore.Response;
using ServiceStack;

internal static class SubscriptionRoutes
{
    public class StandInData
    {
        public List<SubscriberFormTemplateClientMap> TemplateMaps { get; set; }
        public List<ClientMap> ClientMappings { get; set; }
    }

    public static void Map(WebApplication app, string dataFile)
    {
        StandInData data = File.ReadAllText(dataFile).FromJson<StandInData>();

        app.MapGet("/signup/api/forms/templates/nat/{nationalId}/clientmap", (int nationalId) =>
            StandIn.Json(new SubscriberFormTemplateClientMapRs
            {
                TemplateMaps = data.TemplateMaps.Where(m => m.NationalID == nationalId).ToList()
            }));

        app.MapGet("/api/client/mappings/type/{typeDesc}/target/{target}", (string typeDesc, string target) =>
            StandIn.Json(new ClientMappingsRs
            {
                ClientMappings = data.ClientMappings.Where(m =>
                    string.Equals(m.TypeDesc, typeDesc, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(m.MapTarget, target, StringComparison.OrdinalIgnoreCase)).ToList()
            }));
    }
}
