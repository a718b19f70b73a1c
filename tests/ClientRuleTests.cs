/*
 * Checks proxy rules that need no running server. The base URL is checked on each call, not at
 * construction, and an unreachable server gives an error response rather than an exception. A
 * claim lookup ignores case and falls back to an empty string. The unreachable-server test finds a
 * port that nothing listens on by opening a TcpListener on port 0 and closing it at once.
 */
using System.Net;
using System.Net.Sockets;
using GALBENO.API.Identity.Client.NetCore;
using GALBENO.API.Identity.Client.NetCore.Domain;
using GALBENO.API.Identity.Client.NetCore.Request;
using GALBENO.API.Identity.Client.NetCore.Response;
using GALBENO.API.Subscriptions.Client.NetCore;
using GALBENO.API.Subscriptions.Client.NetCore.Request;
using Xunit;

/// <summary>
/// The client rules that need no server.
/// </summary>
public class ClientRuleTests
{
    [Fact]
    public async Task BaseUrlIsCheckedOnEachCall()
    {
        // Default construction succeeds with no base URL set. Only the calls below throw, which
        // shows the check runs per call.
        var identity = new IdentityServiceProxy();
        var subscriptions = new SubscriptionServiceProxy();

        // ThrowsAsync<Exception> requires exactly Exception, not a subclass. The messages name the
        // setting keys IdentityAPIUrl and SubscriptionAPIUrl.
        var missing = await Assert.ThrowsAsync<Exception>(() => identity.GetAuthData(new TokenGetRq()));
        Assert.Equal("Missing AppSetting \"IdentityAPIUrl\"", missing.Message);
        missing = await Assert.ThrowsAsync<Exception>(() =>
            subscriptions.GetClientMappingsByTypeAndTarget(new ClientMappingsByTypeAndTargetRq()));
        Assert.Equal("Missing AppSetting \"SubscriptionAPIUrl\"", missing.Message);

        // Settings can be changed after construction, and the next call reads the new value. A URL
        // without a scheme and plain text both count as invalid.
        identity.Settings.BaseUrl = "identity.example/api";
        subscriptions.Settings.BaseUrl = "not a url";
        var invalid = await Assert.ThrowsAsync<Exception>(() => identity.CreateToken(new TokenCreateRq()));
        Assert.Equal("Invalid AppSetting \"IdentityAPIUrl\"", invalid.Message);
        invalid = await Assert.ThrowsAsync<Exception>(() =>
            subscriptions.GetFormTemplateMappingsByNationalID(new SubscriberFormTemplateClientMapRq()));
        Assert.Equal("Invalid AppSetting \"SubscriptionAPIUrl\"", invalid.Message);
    }

    [Fact]
    public async Task UnreachableServerGivesAnErrorResponseWithoutStatus()
    {
        // Port 0 lets the operating system pick a free port. Stopping the listener right after
        // leaves nothing accepting connections on it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string baseUrl = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();

        var identity = await new IdentityServiceProxy(new IdentityProxySettings { BaseUrl = baseUrl })
            .ValidateToken(new TokenValidationRq { Scope = "web", SubScope = "portal", Token = "t" });
        // No HTTP answer arrived, so there is no Data and the status is 0. ErrorResponse is still
        // set, but GetFirstError gives null.
        Assert.Null(identity.Data);
        Assert.NotNull(identity.ErrorResponse);
        Assert.Null(identity.GetFirstError());
        Assert.Equal((HttpStatusCode)0, identity.HeaderInfo.StatusCode);

        var subscriptions = await new SubscriptionServiceProxy(new SubscriptionProxySettings { BaseUrl = baseUrl })
            .GetFormTemplateMappingsByNationalID(new SubscriberFormTemplateClientMapRq { NationalID = 100 });
        Assert.Null(subscriptions.Data);
        Assert.NotNull(subscriptions.ErrorResponse);
        Assert.Null(subscriptions.GetFirstError());
        Assert.Equal((HttpStatusCode)0, subscriptions.HeaderInfo.StatusCode);
    }

    [Fact]
    public void GetClaimValueMatchesNamesIgnoringCase()
    {
        var response = new TokenValidationRs
        {
            Result = new TokenValidationResult
            {
                Claims = new List<ApiParameter> { new ApiParameter { Name = "UserName", Value = "ann" } }
            }
        };

        // The claim is stored as UserName, so this lookup of username shows that names match
        // ignoring case.
        Assert.Equal("ann", response.GetClaimValue("username"));
        // A missing name gives an empty string, not null. The same holds when Result has no Claims
        // set at all.
        Assert.Equal("", response.GetClaimValue("role"));
        Assert.Equal("", new TokenValidationRs { Result = new TokenValidationResult() }.GetClaimValue("username"));
    }
}
