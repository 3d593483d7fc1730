/*
 * Builds the app's start-up state. It stores a SQLite connection in Global, upgrades the database
 * when its version is below 1, counts a launch toward the like prompt, and once per local day
 * triggers a store version lookup. It then shows SideBar inside a NavigationPage.
 */
using System;
using SelvoZo.Models;
using SelvoZo.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvoZo
{
    public partial class App : Application
    {
        public static ContentPage currentPage;
        public App()
        {
            Global.SQLiteConnection = DependencyService.Get<ISQLite>().GetConnectionWithCreateDatabase();

            InitializeComponent();

            //Update Database
            UpgradeDB();

            //App like| App Update table add data
            UpdateLikeAndUpdateTable();

            MainPage = new NavigationPage(new SideBar());
        }

        private void UpgradeDB()
        {
            if (Global.GetDatabaseVersion() < 1)
            {
                Global.UpgradeDB();
            }  
        }

        private void UpdateLikeAndUpdateTable()
        {
            //App Like Increment
            var appLike = ApplikeModel.Get();
            // Once IsNeverShow is set, launches stop adding to LikeCount.
            if (!appLike.IsNeverShow)
            {
                appLike.LikeCount = appLike.LikeCount + 1;
                ApplikeModel.Update(appLike); // Applike Count Update
            }
            
            var appUpdateShow = AppUpdateModel.Get();
            string dateToday = DateTime.Now.ToString("dd/MM/yyyy");
            // The dates are compared as text, so a ShowDate from any other day, or one never set,
            // counts as new, and the lookup runs at most once per day across launches.
            if (appUpdateShow.ShowDate != dateToday)
            {
                appUpdateShow.ShowDate = dateToday;
                AppUpdateModel.Update(appUpdateShow); // AppUpdate ShowDate Update
                Global.GetAndroidStoreAppVersion();
            }
        }
        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
