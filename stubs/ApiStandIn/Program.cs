// Stand-in for the Identity and Subscriptions APIs that the two client libraries call: the real
// servers can't be had here. It serves both APIs at the address that --urls gives, e.g.
// dotnet run --project stubs/ApiStandIn -- --urls http://127.0.0.1:5080
using System.Text;
using ServiceStack;

StandIn.Build(args).Run();

public static class StandIn
{
    /// <summary>
    /// The stand-in's contract date, sent as X-Api-Version.
    /// </summary>
    public const string ApiVersion = "2026-12-13";

    public static WebApplication Build(string[] args)
    {
        WebApplication app = WebApplication.CreateBuilder(args).Build();

        // Every answer carries the headers that the proxies' GetHeaderValues reads. A request
        // without a correlation ID gets a new one.
        app.Use(async (context, next) =>
        {
            string correlationId = context.Request.Headers["X-Correlation-ID"];
            context.Response.Headers["X-Correlation-ID"] =
                string.IsNullOrWhiteSpace(correlationId) ? Guid.NewGuid().ToString() : correlationId;
            context.Response.Headers["X-Request-ID"] = Guid.NewGuid().ToString();
            context.Response.Headers["X-Api-Version"] = ApiVersion;
            await next();
        });

        IdentityRoutes.Map(app);
        SubscriptionRoutes.Map(app, Path.Combine(AppContext.BaseDirectory, "standin-data.json"));

        return app;
    }

    /// <summary>
    /// Writes the body with ServiceStack.Text, as the proxies read it.
    /// </summary>
    internal static IResult Json(object body, int statusCode = StatusCodes.Status200OK)
    {
        return Results.Text(body.ToJson(), "application/json", Encoding.UTF8, statusCode);
    }

    internal static async Task<T> ReadBody<T>(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        return (await reader.ReadToEndAsync()).FromJson<T>();
    }
}
