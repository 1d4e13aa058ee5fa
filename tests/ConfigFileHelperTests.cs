/*
 * Checks how ConfigFileHelper loads, creates and saves appconfig.txt in the data folder. Each test
 * starts with an empty folder and cleared settings from DataFolderTest, and results are read back
 * both from the static LocalSetting and from the raw file text.
 */
using System.IO;
using Xunit;

namespace PELDERIX.PrintAgent3.Common.Tests
{
    public class ConfigFileHelperTests : DataFolderTest
    {
        [Theory]
        [InlineData(null)]
        [InlineData("null")]
        public void MissingOrNullConfigGivesDefaultsOnDisk(string content)
        {
            // In the null case no file exists at all. In the "null" case the file holds the JSON
            // literal null. Both cases must end with defaults written to disk.
            if (content != null)
            {
                Directory.CreateDirectory(FileHelper.DataFolder);
                File.WriteAllText(DataFile("appconfig.txt"), content);
            }

            ConfigFileHelper.CreateAndInitConfig();

            Assert.False(ConfigFileHelper.LocalSetting.HasProxy);
            Assert.Contains("\"HasProxy\": false", File.ReadAllText(DataFile("appconfig.txt")));
        }

        [Fact]
        public void SaveConfigCreatesDataFolderAndWritesIndentedJson()
        {
            ConfigFileHelper.LocalSetting = new Models.LocalSettings { ProxyPort = "3128" };

            ConfigFileHelper.SaveConfig();

            // The newline and two-space indent show the output is indented, and the trailing comma
            // shows more properties follow.
            Assert.Contains("\n  \"ProxyPort\": \"3128\",", File.ReadAllText(DataFile("appconfig.txt")));
        }

        [Fact]
        public void SaveConfigThatCannotWriteDoesNotThrow()
        {
            // Putting a file at the data folder path makes writing impossible, so the test passes
            // only if SaveConfig swallows the failure.
            File.WriteAllText(FileHelper.DataFolder, "a file where the folder should be");
            ConfigFileHelper.LocalSetting = new Models.LocalSettings();
            try
            {
                ConfigFileHelper.SaveConfig();
            }
            finally
            {
                // This cleanup is needed because the base constructor checks Directory.Exists,
                // which is false for a file, so it would not remove this one.
                File.Delete(FileHelper.DataFolder);
            }
        }

        [Fact]
        public void SaveProxyStoresTheFieldsOnDisk()
        {
            ConfigFileHelper.CreateAndInitConfig();

            ConfigFileHelper.SaveProxy(true, "proxy.test", "3128", true, "user", "secret", "domain");
            // Clearing the in-memory object makes the checks below depend on what
            // CreateAndInitConfig brings back from disk.
            ConfigFileHelper.LocalSetting = null;
            ConfigFileHelper.CreateAndInitConfig();

            var setting = ConfigFileHelper.LocalSetting;
            Assert.Equal(new object[] { true, "proxy.test", "3128", "user", "secret", "domain" },
                new object[] { setting.HasProxy, setting.ProxyServer, setting.ProxyPort, setting.ProxyUsername, setting.ProxyPassword, setting.ProxyDomain });
        }
    }
}
