using Microsoft.AspNetCore.Builder;
using Xunit;

/// <summary>
/// Hosts the stand-in in-process on 127.0.0.1 with a free port, for the tests of one class.
/// </summary>
public sealed class StandInFixture : IAsyncLifetime
{
    private WebApplication app;

    public string BaseUrl { get; private set; }

    public async Task InitializeAsync()
    {
        app = StandIn.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
        await app.StartAsync();
        BaseUrl = app.Urls.First();
    }

    public async Task DisposeAsync()
    {
        await app.DisposeAsync();
    }
}
