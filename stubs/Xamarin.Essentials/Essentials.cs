// Stand-in for Xamarin.Essentials on the phone: the manifest's values, which the start sets, and the
// browser and the app launcher, which on this host write the address they open to standard output.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string PackageName { get; set; }
        public static string VersionString { get; set; }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Console.WriteLine("Browser: " + uri);
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("Launcher: " + uri);
            return Task.CompletedTask;
        }
    }
}
