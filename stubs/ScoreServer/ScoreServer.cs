// Stand-in for the game's score server: it keeps no scores and answers each query with what it received.
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

/// <summary>
/// Listens on a loopback port; the game reaches it through HTTP_PROXY=http://127.0.0.1:PORT.
/// Each POST to /gg/TYPE is answered with "type=TYPE" and its form fields, one "name=value" a line.
/// </summary>
public static class ScoreServer
{
    public static void Main(string[] args) => Start(int.Parse(args[0])).WaitForShutdown();

    public static WebApplication Start(int port)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        var app = builder.Build();
        app.MapPost("/gg/{type}", async (string type, HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            return string.Join("\n", form.Select(f => f.Key + "=" + f.Value).Prepend("type=" + type));
        });
        app.Urls.Add("http://127.0.0.1:" + port);
        app.Start();
        return app;
    }
}
