/*
 * Keeps the agent's settings in one shared static LocalSettings object, loaded from and saved as
 * indented JSON at the path FileHelper supplies. CreateAndInitConfig must run before SaveProxy or
 * any reader of LocalSetting, since they assume the object is set.
 */
using PELDERIX.PrintAgent3.Models;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;

namespace PELDERIX.PrintAgent3.Common
{
    public static class ConfigFileHelper
    {
        public static LocalSettings LocalSetting { get; set; }

        public static void CreateAndInitConfig()
        {
            if (File.Exists(FileHelper.ConfigFilePath))
            {
                LocalSetting = JsonConvert.DeserializeObject<LocalSettings>(File.ReadAllText(FileHelper.ConfigFilePath));
            }
            // Null here when no file existed on first use or its text deserialized to null; a
            // default object is then built and written out. If the file is absent but LocalSetting
            // was already set, that object is kept unsaved.
            if (LocalSetting == null)
            {
                LocalSetting = new LocalSettings();
                SaveConfig();
            }
        }

        public static void SaveConfig()
        {
            try
            {
                // File.WriteAllText does not create folders, so the data folder is made first.
                DirectoryInfo dataDir = new DirectoryInfo(FileHelper.DataFolder);
                if (!dataDir.Exists)
                {
                    dataDir.Create();
                }
                var json = JsonConvert.SerializeObject(LocalSetting, Formatting.Indented);
                File.WriteAllText(FileHelper.ConfigFilePath, json);
            }
            catch (Exception exception)
            {
                // Failures are only reported, not rethrown, so callers cannot tell whether the
                // file was written.
                Console.Error.WriteLine("========ERROR==========");
                Console.WriteLine(exception.Message);
                Trace.Write(exception);
            }
        }

        internal static void SaveProxy(bool useProxy, string proxy, string port, bool useAuthentication, string username, string password, string domain)
        {
            LocalSetting.HasProxy = useProxy;
            LocalSetting.ProxyServer = proxy;
            LocalSetting.ProxyPort = port;
            LocalSetting.ProxyUsername = username;
            LocalSetting.ProxyDomain = domain;
            LocalSetting.ProxyPassword = password;
            SaveConfig();
        }
    }
}
