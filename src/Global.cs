using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using SelvoZo.Models;
using SelvoZo.Views.PopupPages;
using SQLite;
using Xamarin.Essentials;

namespace SelvoZo
{
    public static class Global
    {
        public static SQLiteConnection SQLiteConnection;

        /// <summary>
        /// The video the user last tapped; its VideoID is what the player opens.
        /// </summary>
        public static SelectedVideo selvoZo = new SelectedVideo();

        /// <summary>
        /// The store's listing address; the package name is appended to it.
        /// </summary>
        public static string StoreUrl = "https://play.google.com/store/apps/details?id=";

        public class SelectedVideo
        {
            public string VideoID { get; set; }
        }

        public static int GetDatabaseVersion()
        {
            return SQLiteConnection.ExecuteScalar<int>("PRAGMA user_version");
        }

        public static void UpgradeDB()
        {
            SQLiteConnection.CreateTable<ApplikeModel.Applike>();
            SQLiteConnection.CreateTable<AppUpdateModel.AppUpdate>();
            SQLiteConnection.Execute("PRAGMA user_version = 1");
        }

        /// <summary>
        /// Reads the version after "Current Version" on the store's listing and, when it is higher
        /// than the installed one, opens the update popup. Offline, unreachable or no version found:
        /// nothing shows.
        /// </summary>
        public static void GetAndroidStoreAppVersion()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                return;
            }
            try
            {
                string page = new HttpClient().GetStringAsync(StoreUrl + AppInfo.PackageName).Result;
                Match match = Regex.Match(page, @"Current Version.*?>\s*(\d+(\.\d+)+)\s*<", RegexOptions.Singleline);
                if (match.Success && new Version(match.Groups[1].Value) > new Version(AppInfo.VersionString))
                {
                    PopupNavigation.Instance.PushAsync(new UpdateAppPopUp());
                }
            }
            catch (AggregateException)
            {
                // The store could not be reached; the app starts without the check.
            }
        }
    }
}
