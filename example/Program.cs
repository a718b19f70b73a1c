// Calls each job of the two client libraries once, against the base URL given as the only
// argument, e.g. dotnet run --project example -- http://127.0.0.1:5080
using GALBENO.API.Identity.Client.NetCore;
using GALBENO.API.Identity.Client.NetCore.Domain;
using GALBENO.API.Identity.Client.NetCore.Request;
using GALBENO.API.Subscriptions.Client.NetCore;
using GALBENO.API.Subscriptions.Client.NetCore.Request;

// The only argument is the base URL and is required; without it, args[0] throws
// IndexOutOfRangeException before any call is made. As ClientRuleTests shows, a value without a
// scheme, such as identity.example/api, is rejected on the first call, not here.
string baseUrl = args[0];
var identity = new IdentityServiceProxy(new IdentityProxySettings
{
    BaseUrl = baseUrl, AuthScheme = "Bearer", AuthValue = "sample-auth-value"
});
var subscriptions = new SubscriptionServiceProxy(new SubscriptionProxySettings
{
    BaseUrl = baseUrl, SignedAuthValue = "sample-signed-value"
});

var created = await identity.CreateToken(new TokenCreateRq
{
    Scope = "web", SubScope = "portal",
    Parameters = new List<ApiParameter>
    {
        new ApiParameter { Name = "user", Value = "ann" },
        new ApiParameter { Name = "role", Value = "reader" }
    }
});
// The token's Id is what the two fetch calls take, and its Value is what ValidateToken takes.
AuthToken token = created.Data.Token;
Console.WriteLine($"CreateToken [{created.HeaderInfo.StatusCode}]: Id {token.Id}");

var validated = await identity.ValidateToken(new TokenValidationRq { Scope = "web", SubScope = "portal", Token = token.Value });
// GetClaimValue looks a claim up by name, ignoring case. It gives an empty string when the name is
// absent, so this prints user ann.
Console.WriteLine($"ValidateToken [{validated.HeaderInfo.StatusCode}]: IsAuthenticated {validated.Data.Result.IsAuthenticated}, user {validated.Data.GetClaimValue("user")}");

var authData = await identity.GetAuthData(new TokenGetRq { Scope = "web", SubScope = "portal", TokenID = token.Id });
Console.WriteLine($"GetAuthData [{authData.HeaderInfo.StatusCode}]: {authData.Data.Token.Type} token {authData.Data.Token.Id}, expires {authData.Data.Token.Expires}");

var tokenData = await identity.GetTokenData(new TokenDataGetRq { Scope = "web", SubScope = "portal", TokenID = token.Id });
Console.WriteLine($"GetTokenData [{tokenData.HeaderInfo.StatusCode}]: {tokenData.Data.Token.Type} token {tokenData.Data.Token.Id}, issued at {tokenData.Data.Token.IssuedAt}");

var error = await identity.GetError(new ErrorInvocationRq { Area = ApiInvocationArea.Endpoint, Type = ApiInvocationType.BadRequest });
Console.WriteLine($"GetError [{error.HeaderInfo.StatusCode}]: {error.GetFirstError().Code}: {error.GetFirstError().Message}");

var templateMaps = await subscriptions.GetFormTemplateMappingsByNationalID(new SubscriberFormTemplateClientMapRq { NationalID = 100 });
// ChapID is nullable, so a missing value prints as none.
Console.WriteLine($"GetFormTemplateMappingsByNationalID [{templateMaps.HeaderInfo.StatusCode}]: " + string.Join("; ",
    templateMaps.Data.TemplateMaps.Select(m => $"NationalID {m.NationalID}, ChapID {m.ChapID?.ToString() ?? "none"}, FormTemplateID {m.FormTemplateID}")));

var clientMaps = await subscriptions.GetClientMappingsByTypeAndTarget(new ClientMappingsByTypeAndTargetRq { TypeDesc = "Plan", Target = "Billing" });
Console.WriteLine($"GetClientMappingsByTypeAndTarget [{clientMaps.HeaderInfo.StatusCode}]: " + string.Join("; ",
    clientMaps.Data.ClientMappings.Select(m => $"{m.ClientMapID}: {m.TheirVal} -> {m.OurVal}")));
