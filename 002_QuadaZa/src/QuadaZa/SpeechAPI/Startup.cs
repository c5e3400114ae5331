namespace QuadaZa.SpeechAPI;

using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using System;

/// <summary>
/// Serves the controllers, under the virtual directory when one is configured, and points the
/// speech service client at the configured URL.
/// </summary>
public class Startup
{
    public void ConfigureServices(IServiceCollection services)
    {
        SpeechService.URL = Program.Configuration.SpeechServiceURL;
        services.AddControllers();
    }

    public void Configure(IApplicationBuilder app)
    {
        if (!String.IsNullOrWhiteSpace(Program.Configuration.VirtualDirectory))
        {
            app.UsePathBase(Program.Configuration.VirtualDirectory);
        }
        app.UseRouting();
        app.UseEndpoints(endpoints => endpoints.MapControllers());
    }
}
