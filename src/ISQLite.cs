/*
 * Contract met by SQLiteService: video queries, favourite lookup and writes, toasts and closing
 * the app.
 */
using System.Collections.Generic;
using SQLite;

namespace SelvoZo
{
    public interface ISQLite
    {
        SQLiteConnection GetConnectionWithCreateDatabase();
        List<GetData> GetList();
        List<GetData> GetVideo(string title);
        List<GetData> GetCustomList(string query);
        List<GetVideoId> GetVideoId(int id);
        GetData CheckFavorites(string id);
        /// <summary>
        /// Takes a whole SQL statement and runs it as given.
        /// </summary>
        void AddFavorites(string statement);
        void Show(string message);
        void CloseAppWithToast();
    }
}
