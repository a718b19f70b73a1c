using GALBENO.API.Subscriptions.Client.NetCore;
using GALBENO.API.Subscriptions.Client.NetCore.Request;
using Xunit;

/// <summary>
/// Each job of the Subscriptions client, through the proxy against the stand-in's data file.
/// </summary>
public class SubscriptionJobTests : IClassFixture<StandInFixture>
{
    private readonly SubscriptionServiceProxy proxy;

    public SubscriptionJobTests(StandInFixture standIn)
    {
        proxy = new SubscriptionServiceProxy(new SubscriptionProxySettings { BaseUrl = standIn.BaseUrl, SignedAuthValue = "test" });
    }

    [Fact]
    public async Task FormTemplateMapsAreFoundByNationalId()
    {
        // NationalID 100 gives FormTemplateID 1001 and then 1002, in file order. The second row
        // has no ChapID.
        var found = await proxy.GetFormTemplateMappingsByNationalID(new SubscriberFormTemplateClientMapRq { NationalID = 100 });
        Assert.Equal(new[] { 1001, 1002 }, found.Data.TemplateMaps.Select(m => m.FormTemplateID));
        Assert.Null(found.Data.TemplateMaps[1].ChapID);

        // No row has NationalID 999.
        var none = await proxy.GetFormTemplateMappingsByNationalID(new SubscriberFormTemplateClientMapRq { NationalID = 999 });
        Assert.Empty(none.Data.TemplateMaps);
    }

    [Fact]
    public async Task ClientMappingsAreFoundByTypeAndTarget()
    {
        var found = await proxy.GetClientMappingsByTypeAndTarget(new ClientMappingsByTypeAndTargetRq { TypeDesc = "Plan", Target = "Billing" });
        Assert.Equal(new long[] { 1, 2 }, found.Data.ClientMappings.Select(m => m.ClientMapID));

        // No row pairs Territory with Reports, so the list is empty.
        var none = await proxy.GetClientMappingsByTypeAndTarget(new ClientMappingsByTypeAndTargetRq { TypeDesc = "Territory", Target = "Reports" });
        Assert.Empty(none.Data.ClientMappings);
    }
}
