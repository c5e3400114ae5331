/*
 * Starts the speech web API. It reads appsettings.json from the current working directory and
 * binds its Configuration section into the static Configuration. It then normalizes the virtual
 * directory and builds and runs the web host with Startup, with or without capture of startup
 * errors.
 */
namespace QuadaZa.SpeechAPI;

using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using System;
using System.IO;

public class Program
{
    public static AppConfiguration Configuration { get; protected set; }

    public static void Main(string[] args)
    {
        var builder = new ConfigurationBuilder()
            .SetBasePath(Directory.GetCurrentDirectory())
            .AddJsonFile("appsettings.json");

        var configurationRoot = builder.Build();

        // The section must exist, because Get returns null otherwise and the next check
        // dereferences the result.
        Configuration = configurationRoot.GetSection("Configuration").Get<AppConfiguration>();

        // Adds a leading slash, so "api" becomes "/api"; null, empty or whitespace values stay as
        // they are.
        if (!String.IsNullOrWhiteSpace(Configuration.VirtualDirectory) && Configuration.VirtualDirectory[0] != '/')
        {
            Configuration.VirtualDirectory = '/' + Configuration.VirtualDirectory;
        }

        Microsoft.AspNetCore.Hosting.IWebHost host = null;

        // With capture on, a startup exception is shown as a detailed error page instead of ending
        // the process.
        if (Configuration.ShowStartupErrors)
        {
            host = Microsoft.AspNetCore.WebHost
                .CreateDefaultBuilder(args)
                // this will show the errors if any at startup
                .UseSetting("detailedErrors", "true")
                .UseStartup<Startup>()
                .CaptureStartupErrors(true)
                .Build();
        }
        else
        {
            host = Microsoft.AspNetCore.WebHost
                .CreateDefaultBuilder(args)
                .UseStartup<Startup>()
                .Build();
        }

        host.Run();
    }
}
