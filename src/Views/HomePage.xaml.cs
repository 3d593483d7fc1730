/*
 * Shows a list of video entries read from a local database through the ISQLite dependency service.
 * Each row is rebuilt with a decoded title, a thumbnail URL made from its VideoId and like/view
 * text before it is bound to ListView. The full list loads at construction when connected, on
 * pull-to-refresh and from the refresh button, and it is shuffled each time. Search text instead
 * runs a query on a background task. Swipes and a per-row image button switch a video's
 * favchannelid between 9 (added) and 1 (removed) through SQL update statements. Tapping a row
 * stores its VideoId in Global.selvoZo and starts a native page.
 */
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using SelvoZo.Models;
using SelvoZo.Views.PopupPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvoZo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        List<GetData> Entries = new List<GetData>();
        /// <summary>
        /// Connectivity is checked only once here. When offline, NointernetPage is pushed and no
        /// data loads, but the refresh command is still wired so a later pull can load the list.
        /// </summary>
        public HomePage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            if (CrossConnectivity.Current.IsConnected)
            {
                LoadData();
            }
            else
            {
                _ = Navigation.PushAsync(new NointernetPage());
            }
            // LoadData runs synchronously on the UI thread, so IsRefreshing is cleared only after
            // the new ItemsSource has been set.
            ListView.RefreshCommand = new Command(() =>
            {
                LoadData();
                ListView.IsRefreshing = false;
            });
        }
        /// <summary>
        /// Returning true always consumes the back press, so this page is never popped by the back
        /// button. The like popup shows when IsNeverShow is false and the stored LikeCount is 6 or
        /// more; otherwise the platform service closes the app.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            ApplikeModel.Applike a = ApplikeModel.Get();

            if (!a.IsNeverShow && a.LikeCount >= 6)
            {
                PopupNavigation.Instance.PushAsync(new LikeAppPopUp());
            }
            else
            {
                DependencyService.Get<ISQLite>().CloseAppWithToast();
            }
            return true;
        }
        /// <summary>
        /// Reads every row from GetList and copies only the display fields into new GetData objects
        /// before binding them.
        /// </summary>
        public void LoadData()
        {
            List<GetData> data = DependencyService.Get<ISQLite>().GetList();
            List<GetData> entries = new List<GetData>();
            data.ForEach((item) => {
                string LikeCount = FormatNumber(Convert.ToInt32(item.likecount));
                string viewCount = FormatNumber(Convert.ToInt32(item.viewcount));
                entries.Add(new GetData()
                {
                    ID = item.ID,
                    title = WebUtility.HtmlDecode(item.title),
                    thumbnail = "https://img.youtube.com/vi/" + item.VideoId + "/maxresdefault.jpg",
                    description = item.description,
                    count = LikeCount + " Likes " + viewCount + " Views",
                });

            });
            // Ordering by a new Guid per item shuffles the list, so each load, refresh or cleared
            // search shows a different order.
            ListView.ItemsSource = entries.OrderBy(a=>Guid.NewGuid()).ToList();

        }
        /// <summary>
        /// Shortens counts for display. For example, 12345 is below 100000, so it becomes 12.345,
        /// formatted "0.#" as "12.3K". 250000 recurses on 250 and gives "250K". 9876 gives "9,876".
        /// 1500000 recurses on 1500, giving "1,500K", because the inner call only appends K at
        /// 10000 and above.
        /// </summary>
        private static string FormatNumber(int num)
        {
            if (num >= 100000)
                return FormatNumber(num / 1000) + "K";
            if (num >= 10000)
                return (num / 1000D).ToString("0.#") + "K";
            if (num == 0)
            {
                return "1.1k";
            }
            return num.ToString("#,0");
        }
        /// <summary>
        /// Opens the side menu by setting IsPresented on the MasterDetailPage inside the app's root
        /// NavigationPage. If the root is not arranged that way, one of the as casts yields null
        /// and this throws NullReferenceException.
        /// </summary>
        void ImageButton_Clicked(System.Object sender, System.EventArgs e)
        {
            ((Application.Current.MainPage as NavigationPage).CurrentPage as MasterDetailPage).IsPresented = true;
        }

        void catagory_clicked(System.Object sender, System.EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                 // The push is not awaited and this page is removed right after it, so going back
                 // from CategoryPage does not return to HomePage.
                 Navigation.PushAsync(new CategoryPage(), false);
                Navigation.RemovePage(this);
            }
            else
            {
                _ = Navigation.PushAsync(new NointernetPage());
            }
        }


        private void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            // The query runs off the UI thread. Only the ItemsSource assignment goes back to the
            // main thread, and only while the box still holds the searched text. Search results keep
            // the order they come back in and are not shuffled.
            string text = this.Searchboxtxtbox.Text;
            Task.Run(() =>
            {
                List<GetData> data = DependencyService.Get<ISQLite>().GetVideo(text);
                List<GetData> entries = new List<GetData>();
                foreach (var v in data)
                {
                    string LikeCount = FormatNumber(Convert.ToInt32(v.likecount));
                    string viewCount = FormatNumber(Convert.ToInt32(v.viewcount));
                    entries.Add(new GetData()
                    {
                        ID = v.ID,
                        title = WebUtility.HtmlDecode(v.title),
                        thumbnail = "https://img.youtube.com/vi/" + v.VideoId + "/maxresdefault.jpg",
                        count = LikeCount + " Likes " + viewCount + " Views",
                        description = v.description
                    });
                }
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (text == this.Searchboxtxtbox.Text)
                        ListView.ItemsSource = entries;
                });
            });

        }

        /// <summary>
        /// Empty or whitespace text reloads and reshuffles the full list. Any other text runs the
        /// same background search as the search button on every keystroke. The text comparison on
        /// the main thread drops results from keystrokes that have since been replaced.
        /// </summary>
        private void Searchboxtxtbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (String.IsNullOrWhiteSpace(this.Searchboxtxtbox.Text))

            {
                LoadData();           
            }
            else
            {
                string text = this.Searchboxtxtbox.Text;
                Task.Run(() =>
                {
                    List<GetData> data = DependencyService.Get<ISQLite>().GetVideo(text);
                    List<GetData> entries = new List<GetData>();
                    foreach (var v in data)
                    {
                        string LikeCount = FormatNumber(Convert.ToInt32(v.likecount));
                        string viewCount = FormatNumber(Convert.ToInt32(v.viewcount));
                        entries.Add(new GetData()
                        {
                            ID = v.ID,
                            title = WebUtility.HtmlDecode(v.title),
                            thumbnail = "https://img.youtube.com/vi/" + v.VideoId + "/maxresdefault.jpg",
                            count = LikeCount + " Likes " + viewCount + " Views",
                            description = v.description
                        });
                    }
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (text == this.Searchboxtxtbox.Text)
                            ListView.ItemsSource = entries;
                    });
                });
            }

        }


        /// <summary>
        /// The row's StackLayout carries the video ID in ClassId. A right swipe sets favchannelid
        /// to 9 and a left swipe sets it to 1. When the value already matches, only the message is
        /// shown, so repeated swipes in one direction leave the row unchanged. Up and down swipes
        /// match no case and do nothing.
        /// </summary>
        void OnSwiped(object sender, SwipedEventArgs e)
        {
            StackLayout s = (StackLayout)sender;
            var id = s.ClassId;

            switch (e.Direction)
            {

                case SwipeDirection.Right:
           

                    if (DependencyService.Get<ISQLite>().CheckFavorites(id).favchannelid == 9)
                    {
                        DependencyService.Get<ISQLite>().Show("Video has been added to your favorite list");
                        break;
                    }
                    else
                    {
                        // Convert.ToInt32 turns the ID into an integer before it goes into the
                        // statement, so a non-numeric ClassId throws FormatException here.
                        DependencyService.Get<ISQLite>().AddFavorites("UPDATE channel_videos SET favchannelid = 9 WHERE ID = " + Convert.ToInt32(id) + "");
                        DependencyService.Get<ISQLite>().Show("Video has been added to your favorite list");

                        break;

                    }
 

                case SwipeDirection.Left:

                    if (DependencyService.Get<ISQLite>().CheckFavorites(id).favchannelid == 1)
                    {
                        DependencyService.Get<ISQLite>().Show("Video has been removed from your favorite list");

                        break;
                    }
                    else
                    {
                        DependencyService.Get<ISQLite>().AddFavorites("UPDATE channel_videos SET favchannelid = 1 WHERE ID = " + Convert.ToInt32(id) + "");
                        DependencyService.Get<ISQLite>().Show("Video has been removed from your favorite list");

                        break;

                    }
            }


        }
        /// <summary>
        /// If GetVideoId returns several rows, the last VideoId wins. If it returns none,
        /// Global.selvoZo.VideoID keeps its previous value. INativePages is registered again on
        /// every tap before StartAc is called.
        /// </summary>
        void OnTapped(object sender, EventArgs e)
        {
            StackLayout s = (StackLayout)sender;
            foreach (var item in DependencyService.Get<ISQLite>().GetVideoId(Convert.ToInt32(s.ClassId)))
            {
                Global.selvoZo.VideoID = item.VideoId;
            }
            DependencyService.Register<INativePages>();
            DependencyService.Get<INativePages>().StartAc();
        }


        /// <summary>
        /// Works as a toggle. A value of 1 becomes 9 with the "added" message, and any other value,
        /// including 9, becomes 1 with the "removed" message.
        /// </summary>
        void ImageButton_Clicked_1(System.Object sender, System.EventArgs e)
        {
            ImageButton ib = (ImageButton)sender;
            var clicked = ib.ClassId;
            if (DependencyService.Get<ISQLite>().CheckFavorites(clicked).favchannelid == 1)
            {
                DependencyService.Get<ISQLite>().AddFavorites("UPDATE channel_videos SET favchannelid = 9 WHERE ID = " + Convert.ToInt32(clicked) + "");
                DependencyService.Get<ISQLite>().Show("Video has been added to your favorite list");
            }
            else
            {
                DependencyService.Get<ISQLite>().AddFavorites("UPDATE channel_videos SET favchannelid = 1 WHERE ID = " + Convert.ToInt32(clicked) + "");
                DependencyService.Get<ISQLite>().Show("Video has been removed from your favorite list");
            }
        }

        /// <summary>
        /// Runs the same load as pull-to-refresh, but without touching IsRefreshing and without
        /// checking connectivity.
        /// </summary>
        void refresh_clicked(System.Object sender, System.EventArgs e)
        {
            LoadData();
        }
    }
}
