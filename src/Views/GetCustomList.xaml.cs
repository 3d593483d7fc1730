/*
 * Lists the videos returned by a caller-supplied query under a category heading and lets the user
 * play a video or mark and unmark it as a favorite. The constructor stores the query and category
 * in static fields, then LoadData runs the query through the ISQLite dependency service and binds
 * display rows to the list. Tap handlers look up the row's video ID, store it in
 * Global.selvoZo.VideoID and start native playback through INativePages. Favorites are kept in the
 * row's favchannelid column, where 9 marks a favorite and 1 marks a non-favorite.
 */
using System;
using System.Collections.Generic;
using SelvoZo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvoZo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GetCustomList : ContentPage
    {
        public List<GetData> Entries { get; set; }
        public static string VideoId;
        public static string Query;
        public static string SQlQuery;
        public static string getCatagory;

        /// <summary>
        /// InitializeComponent must run before CatagoryLbl and ListView are used, because those
        /// XAML-generated fields are null until then. LoadData reads the static SQlQuery, so that
        /// field is assigned first.
        /// </summary>
        public GetCustomList(string query, string category)
        {
            getCatagory = category;
            SQlQuery = query;
            InitializeComponent();
            
            NavigationPage.SetHasNavigationBar(this, false);
            CatagoryLbl.Text = getCatagory;
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {

                LoadData();
            }
            else
            {
                // When offline, nothing is loaded and a NointernetPage is pushed on top of this
                // page instead.
                Navigation.PushAsync(new NointernetPage());
            }
        }


        public void LoadData()
        {

            // Entries is kept so that Handle_ItemTapped can map a tapped row back to its database
            // ID.
            Entries = DependencyService.Get<ISQLite>().GetCustomList(SQlQuery);
            var items = new List<GetData>();

            foreach (var entry in Entries)
            {
                // Zero counts are shown as placeholders, so a likecount of "0" displays as "1000+
                // Likes". A non-numeric string makes Convert.ToInt32 throw a FormatException.
                var likecount = Convert.ToInt32(entry.likecount) >0 ? entry.likecount : "1000+";
                var viewcount = Convert.ToInt32(entry.viewcount) > 0 ? entry.viewcount : "10000+";
                var date = entry.description.Split('.');
                
                // Items are added one per entry in the same order, so an index into ItemsSource is
                // also an index into Entries.
                items.Add(new GetData
                {
                    ID =  entry.ID,
                    title = System.Net.WebUtility.HtmlDecode(entry.title),
                    thumbnail = "https://img.youtube.com/vi/" + entry.VideoId + "/maxresdefault.jpg",
                    description = entry.description,
                    count = likecount + " Likes " + viewcount + " Views"
                });
            }
            ListView.ItemsSource = items;

        }

        private void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The list index gives the ID from Entries, because the display rows match Entries
            // position for position.
            int index = (ListView.ItemsSource as List<GetData>).IndexOf(e.Item as GetData);
            int id = Entries[index].ID;
            // If several rows come back, the last VideoId wins. If none come back, the earlier
            // VideoID is left in place.
            foreach (var entry in DependencyService.Get<ISQLite>().GetVideoId(id))
            {
                Global.selvoZo.VideoID = entry.VideoId;
            }
            DependencyService.Register<INativePages>();
            DependencyService.Get<INativePages>().StartAc();
        }

        private void ImageButton_Clicked_1(object sender, EventArgs e)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // Pushing HomePage and then removing this page keeps the back button from
                // returning here.
                Navigation.PushAsync(new HomePage(), false);
                Navigation.RemovePage(this);
            }
            else
            {
                DisplayAlert("Network Error", "Please check the internet connection", "Ok");
            }
        }

        private void catagory_clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CategoryPage(), false);
            Navigation.RemovePage(this);
        }

        async void OnSwiped(object sender, SwipedEventArgs e)
        {
            // ClassId holds the row ID as text. If it does not parse, TryParse leaves rowId at 0.
            var id = ((StackLayout)sender).ClassId;
            int.TryParse(id, out var rowId);
            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    // A right swipe sets favchannelid to 9 only when it is not already 9, but the
                    // same message is shown either way.
                    if (DependencyService.Get<ISQLite>().CheckFavorites(id).favchannelid == 9)
                    {
                        DependencyService.Get<ISQLite>().Show("Video has been added to your favorite list");
                    }
                    else
                    {
                        DependencyService.Get<ISQLite>().AddFavorites("UPDATE channel_videos SET favchannelid = 9 WHERE ID = " + rowId);
                        DependencyService.Get<ISQLite>().Show("Video has been added to your favorite list");
                    }

                    break;
                case SwipeDirection.Left:
                    // A left swipe sets the value to 1, which removes the favorite, unless the row
                    // is already at 1.
                    if (DependencyService.Get<ISQLite>().CheckFavorites(id).favchannelid == 1)
                    {
                        await DisplayAlert("favorites list", "Video Already removed ", "Ok");

                    }
                    else
                    {
                        DependencyService.Get<ISQLite>().AddFavorites("UPDATE channel_videos SET favchannelid = 1 WHERE ID = " + rowId);
                        DependencyService.Get<ISQLite>().Show("Video has been removed from your favorite list");
                    }

                    break;
            }
        }

        void OnTapped(object sender, EventArgs e)
        {
            var itemID = ((StackLayout)sender).ClassId;
            foreach (var entry in DependencyService.Get<ISQLite>().GetVideoId(Convert.ToInt32(itemID)))
            {
                Global.selvoZo.VideoID = entry.VideoId;
            }
            DependencyService.Register<INativePages>();
            DependencyService.Get<INativePages>().StartAc();
        }
        /// <summary>
        /// This cast assumes the app's MainPage is a NavigationPage whose current page is a
        /// MasterDetailPage. Setting IsPresented opens the side menu.
        /// </summary>
        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            ((Application.Current.MainPage as NavigationPage).CurrentPage as MasterDetailPage).IsPresented = true;
        }

        private void Favbuttonclick(object sender, EventArgs e)
        {
            var id = ((ImageButton)sender).ClassId;
            int.TryParse(id, out var rowId);
            // This toggles the favorite: a row at 1 becomes 9, and any other value, including 9,
            // becomes 1.
            if (DependencyService.Get<ISQLite>().CheckFavorites(id).favchannelid == 1)
            {
                DependencyService.Get<ISQLite>().AddFavorites("UPDATE channel_videos SET favchannelid = 9 WHERE ID = " + rowId);
                DependencyService.Get<ISQLite>().Show("Video has been added to your favorite list");
            }
            else
            {
                DependencyService.Get<ISQLite>().AddFavorites("UPDATE channel_videos SET favchannelid = 1 WHERE ID = " + rowId);
                DependencyService.Get<ISQLite>().Show("Video has been removed from your favorite list");
            }
        }

    }
}
