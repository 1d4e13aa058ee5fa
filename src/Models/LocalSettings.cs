namespace PELDERIX.PrintAgent3.Models
{
    /// <summary>
    /// The settings stored as JSON in appconfig.txt.
    /// </summary>
    public class LocalSettings
    {
        public bool HasProxy { get; set; }

        public string ProxyServer { get; set; }

        public string ProxyPort { get; set; }

        public string ProxyUsername { get; set; }

        public string ProxyPassword { get; set; }

        public string ProxyDomain { get; set; }
    }
}
