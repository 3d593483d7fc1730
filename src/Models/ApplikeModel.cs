/*
 * Reads and writes one Applike row, key 1, through Global.SQLiteConnection; Get inserts it on
 * first use, so later Get and Update calls act on that same row.
 */
using SQLite;

namespace SelvoZo.Models
{
    /// <summary>
    /// The one row that counts the app's starts for the like-the-app popup.
    /// </summary>
    public class ApplikeModel
    {
        public class Applike
        {
            [PrimaryKey]
            public int Id { get; set; }
            public int LikeCount { get; set; }
            public bool IsNeverShow { get; set; }
        }

        public static Applike Get()
        {
            Applike applike = Global.SQLiteConnection.Find<Applike>(1);
            if (applike == null)
            {
                // A new row starts with LikeCount 0 and IsNeverShow false.
                applike = new Applike { Id = 1 };
                Global.SQLiteConnection.Insert(applike);
            }
            return applike;
        }

        public static void Update(Applike applike)
        {
            Global.SQLiteConnection.Update(applike);
        }
    }
}
