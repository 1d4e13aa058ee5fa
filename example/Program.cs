using PELDERIX.PrintAgent3.Common;
using System;

namespace PELDERIX.PrintAgent3.Example
{
    /// <summary>
    /// Does the print agent's part at start: settings ready, old logs gone, then the proxy for a URL.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            FileHelper.MoveConfigToNewLocation();
            ConfigFileHelper.CreateAndInitConfig();
            FileHelper.PurgeOldFiles();
            Console.WriteLine("App folder:  " + FileHelper.AppFolder);
            Console.WriteLine("Config file: " + FileHelper.ConfigFilePath);
            Console.WriteLine("Proxy:       " + NetworkHelper.Proxy.GetProxy(new Uri(args[0])));
        }
    }
}
