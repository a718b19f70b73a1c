// Stand-in for the Identity API: tokens are kept in memory for as long as the stand-in runs.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using GALBENO.API.Identity.Client.NetCore.Domain;
using GALBENO.API.Identity.Client.NetCore.Request;
using GALBENO.API.Identity.Client.NetCore.Response;

internal static class IdentityRoutes
{
    private record KeptToken(string Scope, string SubScope, AuthToken Token, List<ApiParameter> Claims);

    public static void Map(WebApplication app)
    {
        var tokens = new ConcurrentDictionary<string, KeptToken>();

        app.MapPost("/api/{scope}/{subScope}/access/token", async (string scope, string subScope, HttpRequest http) =>
        {
            TokenCreateRq request = await StandIn.ReadBody<TokenCreateRq>(http);
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var token = new AuthToken
            {
                Id = Guid.NewGuid().ToString("N"),
                Type = AuthTokenType.Jwt.ToString(),
                Value = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)),
                IssuedAt = now,
                Expires = now + 3600
            };
            tokens[token.Id] = new KeptToken(scope, subScope, token, request.Parameters ?? new List<ApiParameter>());

            return StandIn.Json(new TokenCreateRs { Token = token }, StatusCodes.Status201Created);
        });

        app.MapPost("/api/{scope}/{subScope}/access/token/validate", async (string scope, string subScope, HttpRequest http) =>
        {
            TokenValidationRq request = await StandIn.ReadBody<TokenValidationRq>(http);
            KeptToken kept = tokens.Values.FirstOrDefault(t =>
                t.Scope == scope && t.SubScope == subScope && t.Token.Value == request.Token);
            var result = new TokenValidationResult();

            if (kept == null)
                result.Reason = $"Unknown token for {scope}/{subScope}";
            else if (kept.Token.Expires <= DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                result.Reason = $"Token {kept.Token.Id} expired";
            else
            {
                result.IsAuthenticated = true;
                result.Claims = kept.Claims;
            }

            return StandIn.Json(new TokenValidationRs { Result = result });
        });

        app.MapGet("/api/{scope}/{subScope}/access/token/{tokenId}", (string scope, string subScope, string tokenId) =>
            Answer(scope, subScope, tokenId, token => new TokenGetRs { Token = token }));

        app.MapGet("/api/{scope}/{subScope}/access/token/{tokenId}/data", (string scope, string subScope, string tokenId) =>
            Answer(scope, subScope, tokenId, token => new TokenDataGetRs { Token = token }));

        app.MapGet("/api/diagnostics/error/{area}/{type}", (string area, string type) =>
        {
            if (!Enum.TryParse(area, out ApiInvocationArea invocationArea) ||
                !Enum.TryParse(type, out ApiInvocationType invocationType))
            {
                return StandIn.Json(new ResponseStatus { ErrorCode = "InvalidArgument", Message = $"Unknown area {area} or type {type}" },
                    StatusCodes.Status400BadRequest);
            }

            if (invocationType == ApiInvocationType.None)
                return StandIn.Json(new ErrorInvocationRs { Value = $"No error was raised at {invocationArea}" });

            // Each type but None is named after the HTTP status that it stands for.
            return StandIn.Json(new ResponseStatus { ErrorCode = invocationType.ToString(), Message = $"{invocationType} raised at {invocationArea}" },
                (int)Enum.Parse<HttpStatusCode>(invocationType.ToString()));
        });

        IResult Answer(string scope, string subScope, string tokenId, Func<AuthToken, object> body)
        {
            if (tokens.TryGetValue(tokenId, out KeptToken kept) && kept.Scope == scope && kept.SubScope == subScope)
                return StandIn.Json(body(kept.Token));

            return StandIn.Json(new ResponseStatus { ErrorCode = "TokenNotFound", Message = $"No token {tokenId} in {scope}/{subScope}" },
                StatusCodes.Status404NotFound);
        }
    }
}
