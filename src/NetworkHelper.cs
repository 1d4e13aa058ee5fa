/*
 * Builds the proxy for outgoing web requests from the shared settings on every read, falling back
 * to the system proxy when none is configured.
 */
using System.Net;
using static PELDERIX.PrintAgent3.Common.ConfigFileHelper;

namespace PELDERIX.PrintAgent3.Common
{
    public static class NetworkHelper
    {
        public static IWebProxy Proxy
        {
            get
            {
                var proxy = WebRequest.GetSystemWebProxy();
                if (LocalSetting.HasProxy)
                {
                    string url = LocalSetting.ProxyServer;
                    if (!LocalSetting.ProxyServer.StartsWith("http"))
                        url = "http://" + LocalSetting.ProxyServer;
                    url = url + ":" + (string.IsNullOrEmpty(LocalSetting.ProxyPort) ? "80" : LocalSetting.ProxyPort);
                    NetworkCredential credentials = CredentialCache.DefaultNetworkCredentials;
                    if (!string.IsNullOrEmpty(LocalSetting.ProxyUsername))
                    {
                        credentials = new NetworkCredential(LocalSetting.ProxyUsername, LocalSetting.ProxyPassword, LocalSetting.ProxyDomain);
                    }
                    // The true argument bypasses the proxy for local addresses; default network
                    // credentials apply unless a username is set.
                    proxy = new WebProxy(url, true, null, credentials);
                }
                return proxy;
            }
        }
    }
}
