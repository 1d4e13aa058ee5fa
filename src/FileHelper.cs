/*
 * Works out where the agent keeps its files: the program folder, a data folder that an app setting
 * named DataFolder can override and otherwise sits under the machine-wide application data folder,
 * and the config file inside it. Every path is recomputed on each access. It also moves a config
 * file left in the per-user application data folder to the shared one, and deletes trace logs not
 * accessed since today began.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace PELDERIX.PrintAgent3.Common
{
    public static class FileHelper
    {
        public static string AppFolder
        {
            get
            {
                // Folder part of the executing assembly's path, cut at the last directory separator.
                return new DirectoryInfo(Assembly.GetExecutingAssembly().Location.Substring(0, Assembly.GetExecutingAssembly().Location.LastIndexOf(Path.DirectorySeparatorChar))).FullName;
            }
        }

        public static string DataFolder
        {
            get
            {
                var appName = "Print Agent 3";
                if (ConfigurationManager.AppSettings["DataFolder"] != null)
                {
                    // A relative setting is resolved against the current working directory by
                    // DirectoryInfo.FullName.
                    return new DirectoryInfo(ConfigurationManager.AppSettings["DataFolder"]).FullName;
                }
                else
                {
                    return new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + appName).FullName;
                }
            }
        }

        public static void MoveConfigToNewLocation()
        {
            try
            {
                var appName = "Print Agent 3";
                var oldConfigFilePath = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + appName).FullName + "\\appconfig.txt";
                // Moving only when the target is missing means an existing shared config is never
                // overwritten.
                if (File.Exists(oldConfigFilePath) && !File.Exists(ConfigFilePath))
                {
                    Directory.CreateDirectory(DataFolder);
                    File.Move(oldConfigFilePath, ConfigFilePath);
                }
            }
            catch (Exception exception)
            {
                Trace.Write(exception.Message);
            }
        }

        public static string ConfigFilePath
        {
            get
            {
                return DataFolder + "\\appconfig.txt";
            }
        }

        public static void PurgeOldFiles()
        {
            try
            {
                DirectoryInfo dataDir = new DirectoryInfo(DataFolder);
                foreach (var item in dataDir.GetFiles("TraceLog-*"))
                {
                    // Compares against local midnight expressed in UTC: run at 10:00, a log last
                    // accessed at 23:00 yesterday is deleted, one accessed at 08:00 today is kept.
                    if (item.LastAccessTimeUtc < DateTime.Today.ToUniversalTime())
                    {
                        // Each delete has its own catch so one locked file does not stop the rest.
                        try
                        {
                            item.Delete();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
