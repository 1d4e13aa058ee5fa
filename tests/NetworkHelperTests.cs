/*
 * Checks the proxy NetworkHelper builds from LocalSetting. When HasProxy is false it uses the
 * system proxy; otherwise it builds one from the server, port and credential fields.
 */
using System;
using System.Net;
using PELDERIX.PrintAgent3.Models;
using Xunit;

namespace PELDERIX.PrintAgent3.Common.Tests
{
    public class NetworkHelperTests : DataFolderTest
    {
        private static readonly Uri Target = new Uri("http://example.com/");

        [Fact]
        public void WithoutProxySettingTheSystemProxyIsUsed()
        {
            ConfigFileHelper.LocalSetting = new LocalSettings();

            Assert.Equal(WebRequest.GetSystemWebProxy().GetProxy(Target), NetworkHelper.Proxy.GetProxy(Target));
        }

        [Fact]
        public void ServerWithoutSchemeOrPortGetsHttpAndPort80AndDefaultCredentials()
        {
            // With no scheme and no port, the expected address gains http and port 80. With no
            // username, the default network credentials instance is used, and local addresses
            // bypass the proxy.
            ConfigFileHelper.LocalSetting = new LocalSettings { HasProxy = true, ProxyServer = "proxy.test" };

            var proxy = NetworkHelper.Proxy;

            Assert.Equal(new Uri("http://proxy.test:80/"), proxy.GetProxy(Target));
            Assert.Same(CredentialCache.DefaultNetworkCredentials, proxy.Credentials);
            Assert.True(proxy.IsBypassed(new Uri("http://localhost/")));
        }

        [Fact]
        public void UsernameGivesThoseCredentials()
        {
            ConfigFileHelper.LocalSetting = new LocalSettings { HasProxy = true, ProxyServer = "https://proxy.test", ProxyPort = "3128", ProxyUsername = "user", ProxyPassword = "secret", ProxyDomain = "domain" };

            var proxy = NetworkHelper.Proxy;

            Assert.Equal(new Uri("https://proxy.test:3128/"), proxy.GetProxy(Target));
            // The https scheme and port 3128 are kept as given, and the username, password and
            // domain come back unchanged.
            var credentials = proxy.Credentials.GetCredential(Target, "Basic");
            Assert.Equal(new[] { "user", "secret", "domain" }, new[] { credentials.UserName, credentials.Password, credentials.Domain });
        }
    }
}
