/*
 * Settings object bound from the Configuration section of appsettings.json at startup.
 */
namespace QuadaZa.SpeechAPI;

public class AppConfiguration
{
    public string SpeechServiceURL { get; set; }

    public string VirtualDirectory { get; set; }

    public bool ShowStartupErrors { get; set; }
}
