/*
 * Reads and writes one AppUpdate row, key 1, through Global.SQLiteConnection, which must be open
 * and hold the table that Global.UpgradeDB creates.
 */
using SQLite;

namespace SelvoZo.Models
{
    /// <summary>
    /// The one row that keeps the day of the last store version check.
    /// </summary>
    public class AppUpdateModel
    {
        public class AppUpdate
        {
            [PrimaryKey]
            public int Id { get; set; }
            public string ShowDate { get; set; }
        }

        public static AppUpdate Get()
        {
            AppUpdate appUpdate = Global.SQLiteConnection.Find<AppUpdate>(1);
            if (appUpdate == null)
            {
                // Made on first use and stored with ShowDate null, so readers must handle a
                // missing date.
                appUpdate = new AppUpdate { Id = 1 };
                Global.SQLiteConnection.Insert(appUpdate);
            }
            return appUpdate;
        }

        public static void Update(AppUpdate appUpdate)
        {
            Global.SQLiteConnection.Update(appUpdate);
        }
    }
}
