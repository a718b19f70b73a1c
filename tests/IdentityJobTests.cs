using System.Net;
using GALBENO.API.Identity.Client.NetCore;
using GALBENO.API.Identity.Client.NetCore.Domain;
using GALBENO.API.Identity.Client.NetCore.Request;
using GALBENO.API.Identity.Client.NetCore.Response;
using Xunit;

/// <summary>
/// Each job of the Identity client, through the proxy against the stand-in.
/// </summary>
public class IdentityJobTests : IClassFixture<StandInFixture>
{
    private readonly IdentityServiceProxy proxy;

    public IdentityJobTests(StandInFixture standIn)
    {
        proxy = new IdentityServiceProxy(new IdentityProxySettings
        {
            BaseUrl = standIn.BaseUrl, AuthScheme = "Bearer", AuthValue = "test"
        });
    }

    /// <summary>
    /// Creates a token under web/portal with a single claim, user=ann. It fails the test unless the
    /// answer is 201 Created.
    /// </summary>
    private async Task<AuthToken> CreateToken()
    {
        APIClientResponse<TokenCreateRs> created = await proxy.CreateToken(new TokenCreateRq
        {
            Scope = "web", SubScope = "portal",
            Parameters = new List<ApiParameter> { new ApiParameter { Name = "user", Value = "ann" } }
        });
        Assert.Equal(HttpStatusCode.Created, created.HeaderInfo.StatusCode);
        return created.Data.Token;
    }

    [Fact]
    public async Task CreatedTokenValidates()
    {
        AuthToken token = await CreateToken();

        var valid = await proxy.ValidateToken(new TokenValidationRq { Scope = "web", SubScope = "portal", Token = token.Value });
        Assert.True(valid.Data.Result.IsAuthenticated);
        // Asking for USER finds the claim stored as user.
        Assert.Equal("ann", valid.Data.GetClaimValue("USER"));

        // An unknown value still gives a Data body, but with IsAuthenticated false and a non-empty
        // Reason.
        var wrong = await proxy.ValidateToken(new TokenValidationRq { Scope = "web", SubScope = "portal", Token = "wrong" });
        Assert.False(wrong.Data.Result.IsAuthenticated);
        Assert.False(string.IsNullOrEmpty(wrong.Data.Result.Reason));
    }

    [Fact]
    public async Task CreatedTokenIsFetched()
    {
        AuthToken token = await CreateToken();

        // Both fetch calls look the token up by Id. The Value and Expires read back must equal
        // those from creation.
        var authData = await proxy.GetAuthData(new TokenGetRq { Scope = "web", SubScope = "portal", TokenID = token.Id });
        Assert.Equal(token.Value, authData.Data.Token.Value);
        var tokenData = await proxy.GetTokenData(new TokenDataGetRq { Scope = "web", SubScope = "portal", TokenID = token.Id });
        Assert.Equal(token.Expires, tokenData.Data.Token.Expires);

        // An unknown Id gives 404 and no Data. The first error has Code TokenNotFound and a
        // message that names the Id.
        var unknown = await proxy.GetTokenData(new TokenDataGetRq { Scope = "web", SubScope = "portal", TokenID = "unknown" });
        Assert.Null(unknown.Data);
        Assert.Equal(HttpStatusCode.NotFound, unknown.HeaderInfo.StatusCode);
        Assert.Equal("TokenNotFound", unknown.GetFirstError().Code);
        Assert.Contains("unknown", unknown.GetFirstError().Message);
    }

    [Fact]
    public async Task GetErrorReportsEachKindOfAnswer()
    {
        var badRequest = await proxy.GetError(new ErrorInvocationRq { Area = ApiInvocationArea.Endpoint, Type = ApiInvocationType.BadRequest });
        Assert.Equal("BadRequest", badRequest.GetFirstError().Code);

        // For Unauthorized the test expects no Data and an ErrorResponse whose Errors list is
        // empty.
        var unauthorized = await proxy.GetError(new ErrorInvocationRq { Area = ApiInvocationArea.ValidationFilter, Type = ApiInvocationType.Unauthorized });
        Assert.Null(unauthorized.Data);
        Assert.Empty(unauthorized.ErrorResponse.Errors);

        // None is not an error: the status is 200, ErrorResponse is null, and the Value names the
        // area given.
        var none = await proxy.GetError(new ErrorInvocationRq { Area = ApiInvocationArea.Repository, Type = ApiInvocationType.None });
        Assert.Null(none.ErrorResponse);
        Assert.Contains("Repository", none.Data.Value);
    }

    [Fact]
    public async Task HeaderInfoCarriesTheCorrelationId()
    {
        var response = await proxy.GetError(new ErrorInvocationRq { Type = ApiInvocationType.None, CorrelationID = "corr-42" });

        Assert.Equal("corr-42", response.HeaderInfo.CorrelationID);
        Assert.False(string.IsNullOrEmpty(response.HeaderInfo.RequestID));
        Assert.Equal(HttpStatusCode.OK, response.HeaderInfo.StatusCode);
    }
}
