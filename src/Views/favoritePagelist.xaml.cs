/*
 * Lists the rows of the local channel_videos table whose favchannelid is 9 and lets the user open
 * a video or drop it from that list. The constructor loads rows through the ISQLite dependency
 * service only when a connection exists. The raw rows are kept in Entries and a parallel list of
 * display copies is bound to the ListView. Opening a video stores its video id in
 * Global.selvoZo.VideoID and then calls StartAc on INativePages. Swipes and the favorite button
 * set favchannelid to 1, then replace this page with a fresh instance so the query runs again.
 */
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using SelvoZo.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvoZo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class favoritePagelist : ContentPage
    {
        /// <summary>
        /// Raw query results in database order; Handle_ItemTapped relies on this matching the
        /// ListView items index for index.
        /// </summary>
        public List<GetData> Entries { get; set; }
        public favoritePagelist()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            CatagoryLbl.Text = "Favorite Videos";

            if (CrossConnectivity.Current.IsConnected)
            {
                LoadData();

            }
            else
            {
                // When offline, Entries stays null and the list is never bound.
                Navigation.PushAsync(new NointernetPage());
            }
        }
        public void LoadData()
        {
            Entries = DependencyService.Get<ISQLite>().GetCustomList("SELECT ID, title, description, thumbnail, videoid, likecount, viewcount from channel_videos where favchannelid = " + 9);
            List<GetData> items = new List<GetData>();
            foreach (var item in Entries)
            {

                // Convert.ToInt32 turns a null string into 0, so a missing or zero count shows the
                // default; a non-numeric string throws. With likecount "0" and viewcount "250" the
                // label reads "100 Likes 250 Views".
                var likecount = Convert.ToInt32(item.likecount) > 0 ? item.likecount : "100";
                var viewcount = Convert.ToInt32(item.viewcount) > 0 ? item.viewcount : "1000";
                // The thumbnail URL is built from the video id. The title is HTML-decoded, so
                // "&amp;" shows as "&".
                items.Add(new GetData { ID = item.ID, title = WebUtility.HtmlDecode(item.title), thumbnail = "https://img.youtube.com/vi/" + item.VideoId + "/maxresdefault.jpg", description = item.description, count = likecount + " Likes " + viewcount + " Views" });
            }
            // The list is built one item per entry in the same order, so an index into this list
            // is also an index into Entries.
            ListView.ItemsSource = items;
        }

        protected override bool OnBackButtonPressed()
        {
            Navigation.PushAsync(new HomePage());
            Navigation.RemovePage(this);
            // Returning true consumes the back press; HomePage is pushed first so the stack is
            // never empty when this page is removed.
            return true;
        }
        void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // IndexOf works because the tapped item is the same object held in ItemsSource.
            var index = (ListView.ItemsSource as List<GetData>).IndexOf(e.Item as GetData);
            var id = Entries[index].ID;
            foreach (var entry in DependencyService.Get<ISQLite>().GetVideoId(id))
            {
                // If several rows come back, the last one's video id is kept.
                Global.selvoZo.VideoID = entry.VideoId;
            }
            DependencyService.Register<INativePages>();
            DependencyService.Get<INativePages>().StartAc();

        }

        private void ImageButton_Clicked_1(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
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

        private async void OnSwiped(object sender, SwipedEventArgs e)
        {
            var id = ((StackLayout)sender).ClassId;
            // A ClassId that does not parse leaves videoId at 0, so the UPDATE targets ID 0.
            int.TryParse(id, out var videoId);
            if (e.Direction == SwipeDirection.Left)
            {
                // A row already at 1 only gets the message; otherwise it is updated and the page
                // is rebuilt.
                if (DependencyService.Get<ISQLite>().CheckFavorites(id).favchannelid == 1)
                {
                    DependencyService.Get<ISQLite>().Show("Video has been removed from your favorite list");
                }
                else
                {
                    DependencyService.Get<ISQLite>().AddFavorites("UPDATE channel_videos SET favchannelid = 1 WHERE ID = " + videoId);
                    DependencyService.Get<ISQLite>().Show("Video has been removed from your favorite list");
                    await Navigation.PushAsync(new favoritePagelist());
                    Navigation.RemovePage(this);
                }
            }

        }

        private void OnTapped(object sender, EventArgs e)
        {
            var id = ((StackLayout)sender).ClassId;
            foreach (var entry in DependencyService.Get<ISQLite>().GetVideoId(Convert.ToInt32(id)))
            {
                Global.selvoZo.VideoID = entry.VideoId;
            }
            DependencyService.Register<INativePages>();
            DependencyService.Get<INativePages>().StartAc();
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            (((NavigationPage)Application.Current.MainPage).CurrentPage as MasterDetailPage).IsPresented = true;
        }

        private async void Favbuttonclick(object sender, EventArgs e)
        {

            var id = ((ImageButton)sender).ClassId;
            int.TryParse(id, out var videoId);

            // Only a row still at 9 triggers the page rebuild; in the other branch the row is
            // updated but the list is left as it is.
            if (DependencyService.Get<ISQLite>().CheckFavorites(id).favchannelid == 9)
            {
                DependencyService.Get<ISQLite>().AddFavorites("UPDATE channel_videos SET favchannelid = 1 WHERE ID = " + videoId);
                DependencyService.Get<ISQLite>().Show("Video has been removed from your favorite list");
                await Navigation.PushAsync(new favoritePagelist());
                Navigation.RemovePage(this);
            }
            else
            {
                DependencyService.Get<ISQLite>().AddFavorites("UPDATE channel_videos SET favchannelid = 1 WHERE ID = " + videoId);
                DependencyService.Get<ISQLite>().Show("Video has been removed from your favorite list");
            }
        }
    }
}
