/*
 * Opens the app's SQLite file, filling a new one from the embedded videos.sql script, and answers
 * the ISQLite queries on channel_videos. The query methods use Global.SQLiteConnection, not a
 * connection of their own, so it must be set to the opened connection before they run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelvoZo;
using SQLite;
using Xamarin.Forms;

[assembly: Dependency(typeof(SQLiteService))]
namespace SelvoZo
{
    /// <summary>
    /// The app's database of videos, and its toasts.
    /// </summary>
    public class SQLiteService : ISQLite
    {
        /// <summary>
        /// sqlite-net fills GetData by matching these column names to its properties.
        /// </summary>
        const string Columns = "SELECT ID, title, description, thumbnail, videoid, likecount, viewcount FROM channel_videos";

        public SQLiteConnection GetConnectionWithCreateDatabase()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "SelvoZo.db3");
            // Checked before the connection is made, since opening it creates the file.
            bool isNew = !File.Exists(path);
            var connection = new SQLiteConnection(path);
            if (isNew)
            {
                // The bundled videos: the table and its rows, as one SQL script.
                using (var reader = new StreamReader(typeof(SQLiteService).Assembly.GetManifestResourceStream("SelvoZo.videos.sql")))
                {
                    // sqlite3_exec runs each statement of the script in turn; sqlite-net's Execute
                    // would run only the first.
                    SQLitePCL.raw.sqlite3_exec(connection.Handle, reader.ReadToEnd());
                }
            }
            return connection;
        }

        public List<GetData> GetList()
        {
            return Global.SQLiteConnection.Query<GetData>(Columns);
        }

        public List<GetData> GetVideo(string title)
        {
            // The text is a bound parameter wrapped in % on both sides, so "Business" matches it
            // anywhere in a title, ignoring ASCII case.
            return Global.SQLiteConnection.Query<GetData>(Columns + " WHERE title LIKE '%' || ? || '%'", title);
        }

        public List<GetData> GetCustomList(string query)
        {
            return Global.SQLiteConnection.Query<GetData>(query);
        }

        public List<GetVideoId> GetVideoId(int id)
        {
            return Global.SQLiteConnection.Query<GetVideoId>("SELECT videoid FROM channel_videos WHERE ID = ?", id);
        }

        public GetData CheckFavorites(string id)
        {
            // Only ID and favchannelid are read, so the other GetData fields stay unset; no
            // matching row gives null.
            return Global.SQLiteConnection.Query<GetData>("SELECT ID, favchannelid FROM channel_videos WHERE ID = ?", id).FirstOrDefault();
        }

        public void AddFavorites(string statement)
        {
            Global.SQLiteConnection.Execute(statement);
        }

        /// <summary>
        /// The phone's toast; on this host, a line on standard output.
        /// </summary>
        public void Show(string message)
        {
            Console.WriteLine("Toast: " + message);
        }

        public void CloseAppWithToast()
        {
            Show("Thank you for watching, see you soon");
            Application.Current.Quit();
        }
    }
}
