// Replacement for the studio's "more games" server (development.telnonor.example): serves www/ as
// static files, www/MoreGames/MoreGames.json and the images it names. The game keeps its URLs and
// reaches this server through http_proxy, so requests come in absolute form with that host; only
// the path is used. Run: dotnet run --project stubs/MoreGamesServer [--urls http://127.0.0.1:5080]
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;

MoreGamesServerApp.Create(args, false).Run();

public static class MoreGamesServerApp
{
    public const string DefaultUrl = "http://127.0.0.1:5080";

    // For tests: starts the server in this process on url, without logging. Stop it with
    // StopAsync() or DisposeAsync() on the returned app.
    public static WebApplication Start(string url)
    {
        WebApplication app = Create(new[] { "--urls", url }, true);
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    public static WebApplication Create(string[] args, bool quiet)
    {
        string root = AppContext.BaseDirectory;
        WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = root,
            WebRootPath = Path.Combine(root, "www")
        });
        if (builder.Configuration["urls"] == null)
        {
            builder.WebHost.UseUrls(DefaultUrl);
        }
        if (quiet)
        {
            builder.Logging.ClearProviders();
        }
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        WebApplication app = builder.Build();
        app.UseStaticFiles();
        return app;
    }
}
