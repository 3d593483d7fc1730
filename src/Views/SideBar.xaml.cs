/*
 * Builds a ten-entry navigation drawer and sends taps on its entries to a new detail page, a
 * popup, an external browser page or the platform share sheet. The constructor fills menuList,
 * binds it to the drawer's list and shows the home page as the first detail. Handle_ItemTapped
 * then switches on the tapped item's id, so the ids set here and the switch cases must stay in
 * step.
 */
using System;
using System.Collections.Generic;
using Essentials = Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelvoZo.Models;
using Rg.Plugins.Popup.Services;
using SelvoZo.Views.PopupPages;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace SelvoZo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SideBar : MasterDetailPage
    {
        /// <summary>
        /// Holds the drawer entries in display order. It is bound once in the constructor, and a
        /// plain List does not tell the view about later changes.
        /// </summary>
        public List<MasterPageItem> menuList { get; set; }

        public SideBar()
        {
            // Must run first, because it creates navigationDrawerList from the XAML, which is used
            // further down.
            InitializeComponent();
            // Hides the bar of any NavigationPage hosting this page, since each detail page gets
            // its own NavigationPage wrapper.
            NavigationPage.SetHasNavigationBar(this, false);

            menuList = new List<MasterPageItem>(); 

            // The id, not the position in the list, picks the action in Handle_ItemTapped; for
            // example, id 4 opens CategoryPage.
            var page1 = new MasterPageItem() { id = 1, Title = "Home", Icon = "home.png" };
            var page2 = new MasterPageItem() { id = 2, Title = " Favourite Videos", Icon = "fav.png" };
            var page3 = new MasterPageItem() { id = 3, Title = "All Videos", Icon = "Allvideo.png" };
            var page4 = new MasterPageItem() { id = 4, Title = " Categories", Icon = "allcategory.png" };
            var page5 = new MasterPageItem() { id = 5, Title = "Rate Us", Icon = "feedback.png" };
            var page6 = new MasterPageItem() { id = 6, Title = "Send Feedback ", Icon = "sendfeedtwomin.png" };
            var page7 = new MasterPageItem() { id = 7, Title = "Youtube Channel", Icon = "youtube.png" };
            var page8 = new MasterPageItem() { id = 8, Title = "Website", Icon = "website.png" };
            var page9 = new MasterPageItem() { id = 9, Title = "Other Apps", Icon = "otherapp.png" };
            var page10 = new MasterPageItem() { id = 10, Title = "Share Application", Icon = "share.png" };

            menuList.Add(page1);
            menuList.Add(page2);
            menuList.Add(page3);
            menuList.Add(page4);
            menuList.Add(page5);
            menuList.Add(page6);
            menuList.Add(page7);
            menuList.Add(page8);
            menuList.Add(page9);
            menuList.Add(page10);

            navigationDrawerList.ItemsSource = menuList;
            // Same detail as tapping entry 1, so the app starts on the home page.
            Detail = new NavigationPage(new HomePage());
        }

        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // An id with no case does nothing; in every case the tapped row's selection is then
            // cleared so it does not stay highlighted.
            switch ((e.Item as MasterPageItem).id)
            {
                case 1:
                    // Page entries replace Detail with a fresh page in a new NavigationPage, which
                    // drops the old detail's navigation stack, and then close the drawer.
                    Detail = new NavigationPage(new HomePage());
                    IsPresented = false;
                    break;
                case 2:
                    Detail = new NavigationPage(new favoritePagelist());
                    IsPresented = false;
                    break;
                case 3:
                    // Entry 3 shows the same page as entry 1.
                    Detail = new NavigationPage(new HomePage());
                    IsPresented = false;
                    break;
                case 4:
                    Detail = new NavigationPage(new CategoryPage());
                    IsPresented = false;
                    break;
                case 5:
                    // Builds the store listing address from this app's package name at run time.
                    Device.OpenUri(new Uri("http://play.google.com/store/apps/details?id=" + Essentials.AppInfo.PackageName));
                    IsPresented = false;
                    break;
                case 6:
                    // Shows the feedback popup, animated, over the current page and leaves Detail
                    // unchanged.
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new PopupPages.SendFeedbackPopUp(), true);
                    IsPresented = false;
                    break;
                case 7:
                    // Opens in the system's preferred browser; the drawer closes only after
                    // OpenAsync completes.
                    await Essentials.Browser.OpenAsync("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID", Essentials.BrowserLaunchMode.SystemPreferred);
                    IsPresented = false;
                    break;
                case 8:
                    await Essentials.Browser.OpenAsync("http://www.englishlessons.example/", Essentials.BrowserLaunchMode.SystemPreferred);
                    IsPresented = false;
                    break;
                case 9:
                    await Essentials.Browser.OpenAsync("https://play.google.com/store/apps/developer?id=Example+Developer", Essentials.BrowserLaunchMode.SystemPreferred);
                    IsPresented = false;
                    break;
                case 10: 
                    // Passes the text, title and link to the platform share sheet; the drawer
                    // closes after the share call returns.
                    await CrossShare.Current.Share(new ShareMessage
                    {
                        Text = "I liked this app 'SelvoZo' for Android phones! Click on the link below to try it out" + Environment.NewLine + "URL:",
                        Title = "Two Minute English",
                        Url = "https://play.google.com/store/apps/details?id=com.example.englishapp"
                    });
                    IsPresented = false;
                    break;
            }
            ((ListView)sender).SelectedItem = null;
        }
    }
}
