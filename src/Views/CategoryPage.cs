/*
 * Shows a page without a navigation bar whose handlers each store a fixed SQL SELECT over
 * channel_videos and a category title, then pass both to GetCustomList. GetCustomList opens either
 * a results page built from the query and title or a NointernetPage, depending on connectivity.
 * Two image-button handlers either open the master-detail menu or swap this page for HomePage.
 */
using System;

using Plugin.Connectivity;

using Xamarin.Essentials;
using Plugin.Connectivity.Abstractions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvoZo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategoryPage : ContentPage
    {
        /// <summary>
        /// Each button handler overwrites these fields just before calling GetCustomList, so they
        /// hold the last chosen category; GetCustomList reads its parameters, not these fields.
        /// </summary>
        public string SqlQuery;
        public string Catagoryname;
        public CategoryPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }
        /// <summary>
        /// Assumes MainPage is a NavigationPage whose current page is a MasterDetailPage; if either
        /// cast yields null, the access throws. Setting IsPresented to true shows the menu pane.
        /// </summary>
        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            ((Xamarin.Forms.Application.Current.MainPage as NavigationPage).CurrentPage as MasterDetailPage).IsPresented = true;
        }
        void Button_Clicked(object sender, EventArgs e)
        {
            // Unlike the other handlers, this selects an inclusive ID range (352 through 375, at
            // most 24 rows) instead of a keywords pattern.
            SqlQuery = "SELECT   ID,title,description,thumbnail,videoid,likecount,viewcount FROM channel_videos WHERE ID BETWEEN 352 AND 375";
            Catagoryname = "Others";
            GetCustomList(SqlQuery,Catagoryname);
        }

        void Button_Clicked_1(object sender, EventArgs e)
        {
            // 'english le%' matches keywords that start with this text, while the '%…%' patterns
            // elsewhere match it anywhere.
            SqlQuery = "SELECT  ID, title, description, thumbnail, videoid, likecount, viewcount  FROM channel_videos WHERE keywords LIKE 'english le%'";
            Catagoryname = "EveryDay English";
            GetCustomList(SqlQuery,Catagoryname);
        }

        void Button_Clicked_2(object sender, EventArgs e)
        {
            SqlQuery = "SELECT ID,title,description,thumbnail,videoid,likecount,viewcount FROM channel_videos WHERE keywords LIKE 'learn%'";
            Catagoryname = "Learn English Grammar";
            GetCustomList(SqlQuery, Catagoryname);
        }

        void Button_Clicked_3(object sender, EventArgs e)
        {
            SqlQuery = " SELECT ID,title,description,thumbnail,videoid,likecount,viewcount FROM channel_videos WHERE keywords LIKE '%health%'";
            Catagoryname = "Fitness and Beauty English Lessons";
            GetCustomList(SqlQuery, Catagoryname);
        }

        void Button_Clicked_4(object sender, EventArgs e)
        {
            SqlQuery = "SELECT  ID, title, description, thumbnail, videoid, likecount, viewcount  FROM channel_videos WHERE keywords LIKE '%shopping%'";
            Catagoryname = "Shopping English";
            GetCustomList(SqlQuery, Catagoryname);
        }

        void Button_Clicked_5(object sender, EventArgs e)
        {
            SqlQuery = "SELECT  ID, title, description, thumbnail, videoid, likecount, viewcount  FROM channel_videos WHERE keywords LIKE '%business%'";
            Catagoryname = "Business English";
            GetCustomList(SqlQuery, Catagoryname);
        }

        void Button_Clicked_6(object sender, EventArgs e)
        {
            SqlQuery = "SELECT  ID, title, description, thumbnail, videoid, likecount, viewcount  FROM channel_videos WHERE keywords LIKE '%education%'";
            Catagoryname = "Education English";
            GetCustomList(SqlQuery, Catagoryname);
        }

        void Button_Clicked_7(object sender, EventArgs e)
        {
            SqlQuery = "SELECT  ID, title, description, thumbnail, videoid, likecount, viewcount FROM channel_videos WHERE keywords LIKE '%basic english%'";
            Catagoryname = "Basic English";
            GetCustomList(SqlQuery, Catagoryname);
        }

        public void GetCustomList(string query,string category)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // PushAsync is not awaited, so the handler returns before navigation completes;
                // false disables the push animation.
                Navigation.PushAsync(new GetCustomList(query,category),false);
            }
            else
            {
                Navigation.PushAsync(new NointernetPage());
            }
        }

        private void ImageButton_Clicked_1(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                Navigation.PushAsync(new HomePage(),false);
                // Removing this page after pushing HomePage means going back from HomePage skips
                // the category page.
                Navigation.RemovePage(this);
            }
            else
            {
                // When offline, the page stays where it is, and the alert is not awaited.
                DisplayAlert("Network Error", "Please check the internet connection", "Ok");
            }
        }
    } 
}
