/*
 * Tests FileHelper's folders, config move and log purge, and defines DataFolderTest, the base
 * class the test classes here derive from. All tests share one real data folder and the static
 * ConfigFileHelper.LocalSetting. For that reason the base constructor wipes both, and test
 * parallelization is turned off for the whole assembly.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELDERIX.PrintAgent3.Common.Tests
{
    /// <summary>
    /// Each test starts with no data folder and no settings loaded.
    /// </summary>
    public abstract class DataFolderTest
    {
        protected DataFolderTest()
        {
            // The delete is recursive, so files left by an earlier test cannot leak into the next
            // one.
            if (Directory.Exists(FileHelper.DataFolder))
                Directory.Delete(FileHelper.DataFolder, true);
            ConfigFileHelper.LocalSetting = null;
        }

        protected static string DataFile(string name) => Path.Combine(FileHelper.DataFolder, name);
    }

    public class FileHelperTests : DataFolderTest
    {
        [Fact]
        public void AppFolderHoldsTheLibrary()
        {
            Assert.Equal(Path.GetDirectoryName(typeof(FileHelper).Assembly.Location), FileHelper.AppFolder);
        }

        [Fact]
        public void DataFolderSettingResolvesAgainstCurrentDirectory()
        {
            Assert.Equal(Path.Combine(Directory.GetCurrentDirectory(), "testdata"), FileHelper.DataFolder);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MoveConfigNeverOverwrites(bool newExists)
        {
            var oldFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Print Agent 3");
            var oldFile = Path.Combine(oldFolder, "appconfig.txt");
            // Records whether the folder was created here, so cleanup never removes a folder that
            // existed beforehand.
            var madeFolder = !Directory.Exists(oldFolder);
            Directory.CreateDirectory(oldFolder);
            File.WriteAllText(oldFile, "old");
            if (newExists)
            {
                Directory.CreateDirectory(FileHelper.DataFolder);
                File.WriteAllText(DataFile("appconfig.txt"), "new");
            }
            try
            {
                FileHelper.MoveConfigToNewLocation();
                Assert.Equal(newExists ? "new" : "old", File.ReadAllText(DataFile("appconfig.txt")));
                // With no new file, the old one is moved away. With a new file present, the old
                // file stays where it is.
                Assert.Equal(newExists, File.Exists(oldFile));
            }
            finally
            {
                // File.Delete does not throw when the file is already gone after a move.
                File.Delete(oldFile);
                if (madeFolder)
                    Directory.Delete(oldFolder);
            }
        }

        [Fact]
        public void PurgeDeletesOnlyTraceLogsAccessedBeforeToday()
        {
            Directory.CreateDirectory(FileHelper.DataFolder);
            foreach (var name in new[] { "TraceLog-1.txt", "TraceLog-2.txt", "other.txt" })
                File.WriteAllText(DataFile(name), "");
            // One minute before midnight counts as before today, so TraceLog-1 is purged.
            // TraceLog-2 was just written and is kept, and other.txt is kept despite its age
            // because its name does not match.
            File.SetLastAccessTime(DataFile("TraceLog-1.txt"), DateTime.Today.AddMinutes(-1));
            File.SetLastAccessTime(DataFile("other.txt"), DateTime.Today.AddDays(-2));

            FileHelper.PurgeOldFiles();

            Assert.False(File.Exists(DataFile("TraceLog-1.txt")));
            Assert.True(File.Exists(DataFile("TraceLog-2.txt")));
            Assert.True(File.Exists(DataFile("other.txt")));
        }
    }
}
