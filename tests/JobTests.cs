/*
 * Each test builds its state by calling Start once or more on the one database its base made for
 * it, so later starts see the rows of earlier ones. Results are read from channel_videos and the
 * Applike and AppUpdate rows, from the page in view or the top popup, and from the lines printed
 * on standard output (Toast:, Alert:, Open:, Launcher:, Browser:, Share:).
 */
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SelvoZo.Models;
using SelvoZo.Views;
using SelvoZo.Views.PopupPages;
using Xamarin.Forms;
using Xunit;

namespace SelvoZo.Tests
{
    /// <summary>
    /// One test a job of the app, each driven from the start through the pages' own controls.
    /// </summary>
    public class JobTests : AppTest
    {
        /// <summary>
        /// Expected address of the store listing for the update and rating actions; it stays the
        /// Play Store one even while Global.StoreUrl points at a local address.
        /// </summary>
        const string Listing = "http://play.google.com/store/apps/details?id=com.example.englishapp";

        [Fact]
        public void StartMakesTheDatabaseCountsTheStartAndShowsHomeInTheDrawer()
        {
            App app = Start();

            // The fresh folder had no database file, so the bundled script ran and left 16 video
            // rows.
            Assert.Equal(16, Global.SQLiteConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM channel_videos"));
            Assert.Equal(1, Global.GetDatabaseVersion());
            // The first start counts itself, giving 1; the second Start below makes it 2.
            Assert.Equal(1, ApplikeModel.Get().LikeCount);
            Assert.IsType<HomePage>(Shown(app));
            Assert.Contains("== HomePage", Printed);

            Start();
            Assert.Equal(2, ApplikeModel.Get().LikeCount);
        }

        [Fact]
        public void DailyUpdateCheckOpensUpdateAvailableOnceADay()
        {
            // The check's regex skips lazily from "Current Version" to the ">" that is followed by
            // digits, here the one closing <span>, and takes 2.0, which is above the installed
            // 1.0, so the update popup is expected.
            ServeStore("<div>Current Version</div><span>2.0</span>");

            Start();
            Assert.IsType<UpdateAppPopUp>(TopPopup);
            Assert.Contains("Update Available", Printed);
            Button(TopPopup, "Update Now").SendClicked();
            Assert.Null(TopPopup);
            Assert.Contains("Launcher: " + Listing, Printed);

            // Same day, second start: the store has still been read only once in all and no popup
            // opens.
            Start();
            Assert.Equal(1, StoreReads);
            Assert.Null(TopPopup);

            // Blanking ShowDate makes the next start check the store again, so the popup returns
            // and Later closes it.
            AppUpdateModel.Update(new AppUpdateModel.AppUpdate { Id = 1, ShowDate = "" });
            Start();
            Button(TopPopup, "Later").SendClicked();
            Assert.Null(TopPopup);
        }

        [Fact]
        public void HomeListsEveryVideoFormattedAndShufflesIt()
        {
            Page home = Shown(Start());

            var items = Items(home);
            Assert.Equal(16, items.Count);
            Assert.Contains(items, item => item.title == "Learn Articles: a, an & the");
            GetData greetings = items.Single(item => item.ID == 1);
            Assert.Equal("https://img.youtube.com/vi/bEgreet0001/maxresdefault.jpg", greetings.thumbnail);
            // count is expected as likes then views, each with its word: "<likes> Likes <views>
            // Views".
            Assert.Equal("123K Likes 1,234K Views", greetings.count);
            Assert.Equal("15.5K Likes 9,876 Views", items.Single(item => item.ID == 2).count);
            Assert.Equal("1.1k Likes 1.1k Views", items.Single(item => item.ID == 3).count);

            ImageButton(home, "shuffle.png").SendClicked();
            var shuffled = Items(home);
            // The shuffle must change the order; with 16 distinct IDs a uniform shuffle gives back
            // the old order with chance 1 in 16!, about 5 in 10^14.
            Assert.NotEqual(items.Select(item => item.ID), shuffled.Select(item => item.ID));
            Assert.Equal(items.Select(item => item.ID).OrderBy(id => id), shuffled.Select(item => item.ID).OrderBy(id => id));

            Descendants(home).OfType<ListView>().Single().RefreshCommand.Execute(null);
            Assert.NotEqual(shuffled.Select(item => item.ID), Items(home).Select(item => item.ID));
            Assert.Equal(16, Items(home).Count);
        }

        [Fact]
        public void SearchListsTheVideosWhoseTitleHoldsTheText()
        {
            Page home = Shown(Start());
            SearchBar search = Descendants(home).OfType<SearchBar>().Single();

            // Typing alone is expected to search, and the list may update on another thread, so
            // the test waits.
            search.Text = "Business";
            // LIKE '%Business%' matches the word anywhere in a title; two titles hold it.
            WaitFor(() => Items(home).Count == 2);
            Assert.All(Items(home), item => Assert.Contains("Business", item.title));

            search.Text = "Basic English";
            search.OnSearchButtonPressed();
            WaitFor(() => Items(home).Select(item => item.ID).OrderBy(id => id).SequenceEqual(new[] { 1, 2 }));

            search.Text = "no such lesson";
            WaitFor(() => Items(home).Count == 0);

            // Clearing the text is expected to restore all 16 at once, with no wait.
            search.Text = "";
            Assert.Equal(16, Items(home).Count);
        }

        [Fact]
        public void FavouritesAreMarkedOnHomeAndOnACategoryList()
        {
            App app = Start();
            Page home = Shown(app);

            // Each bookmark tap flips the row: favchannelid 9 and the added toast, then 1 and the
            // removed toast.
            Bookmark(Row(home, 5));
            Assert.Equal(9, Favourite(5));
            Assert.Contains("Toast: Video has been added to your favorite list", Printed);
            Bookmark(Row(home, 5));
            Assert.Equal(1, Favourite(5));
            Assert.Contains("Toast: Video has been removed from your favorite list", Printed);
            Swipe(Row(home, 6), SwipeDirection.Right);
            Assert.Equal(9, Favourite(6));
            Swipe(Row(home, 6), SwipeDirection.Left);
            Assert.Equal(1, Favourite(6));

            ImageButton(home, "catagories.jpg").SendClicked();
            ImageButton(Shown(app), "img3.png").SendClicked();
            Page grammar = Shown(app);
            Bookmark(Row(grammar, 5));
            Assert.Equal(9, Favourite(5));
            Bookmark(Row(grammar, 5));
            Assert.Equal(1, Favourite(5));
            Swipe(Row(grammar, 6), SwipeDirection.Right);
            Assert.Equal(9, Favourite(6));
            Swipe(Row(grammar, 6), SwipeDirection.Left);
            Assert.Equal(1, Favourite(6));
            // No alert so far, since every earlier removal found the video marked.
            Assert.DoesNotContain("Alert: favorites list", Printed);
            Swipe(Row(grammar, 6), SwipeDirection.Left);
            // A third left swipe on an unmarked video gives the alert; its message ends with a
            // space, so the printed "Title: Message [Cancel]" shows two spaces before [Ok].
            Assert.Contains("Alert: favorites list: Video Already removed  [Ok]", Printed);
        }

        [Fact]
        public void TappingACardPlaysItsVideo()
        {
            // Row 4's videoid lands in Global.selvoZo, and StartAc's YouTube address reaches
            // OpenUriAction through Device.OpenUri, which prints "Open: ".
            Tap(Row(Shown(Start()), 4));

            Assert.Equal("eLweath0004", Global.selvoZo.VideoID);
            Assert.Contains("Open: https://www.youtube.com/watch?v=eLweath0004", Printed);
        }

        [Fact]
        public void EachCategoryListsOnlyItsVideosAndTheHeaderButtonsNavigate()
        {
            App app = Start();
            ImageButton(Shown(app), "catagories.jpg").SendClicked();
            // Tile, expected heading and expected IDs; IDs 1 to 14 plus 352 and 353 are all 16
            // rows, so every video falls in exactly one category.
            var categories = new[]
            {
                ("img1.png", "Basic English", new[] { 1, 2 }),
                ("img2.png", "EveryDay English", new[] { 3, 4 }),
                ("img3.png", "Learn English Grammar", new[] { 5, 6 }),
                ("img4.png", "Fitness and Beauty English Lessons", new[] { 7, 8 }),
                ("img7.png", "Shopping English", new[] { 9, 10 }),
                ("img8.png", "Business English", new[] { 11, 12 }),
                ("img6.png", "Education English", new[] { 13, 14 }),
                ("img5.png", "Others", new[] { 352, 353 }),
            };
            foreach (var (tile, name, ids) in categories)
            {
                ImageButton(Assert.IsType<CategoryPage>(Shown(app)), tile).SendClicked();
                Page list = Assert.IsType<GetCustomList>(Shown(app));
                Assert.Equal(name, Descendants(list).OfType<Label>().First().Text);
                Assert.Equal(ids, Items(list).Select(item => item.ID).OrderBy(id => id));
                ImageButton(list, "catagories.jpg").SendClicked();
            }

            ImageButton(Shown(app), "img2.png").SendClicked();
            // Here ID 3's counts are expected as "1000+ Likes 10000+ Views", while the favourites
            // test expects "100 Likes 1000 Views" for the same row.
            Assert.Equal("1000+ Likes 10000+ Views", Items(Shown(app)).Single(item => item.ID == 3).count);
            ImageButton(Shown(app), "menu.png").SendClicked();
            Assert.True(Drawer(app).IsPresented);
            ImageButton(Shown(app), "FullPlaylist.jpg").SendClicked();
            Assert.IsType<HomePage>(Shown(app));
        }

        [Fact]
        public void FavouritesPageListsAndRemovesFavourites()
        {
            App app = Start();
            Swipe(Row(Shown(app), 3), SwipeDirection.Right);
            Swipe(Row(Shown(app), 7), SwipeDirection.Right);
            TapMenu(app, "Favourite Videos");
            Page favourites = Assert.IsType<favoritePagelist>(Shown(app));
            Assert.Equal(new[] { 3, 7 }, Items(favourites).Select(item => item.ID).OrderBy(id => id));
            Assert.Equal("100 Likes 1000 Views", Items(favourites).Single(item => item.ID == 3).count);

            Bookmark(Row(favourites, 3));
            Assert.Equal(new[] { 7 }, Items(Shown(app)).Select(item => item.ID));

            Swipe(Row(Shown(app), 7), SwipeDirection.Left);
            Assert.Empty(Items(Shown(app)));
            Assert.EndsWith("Toast: Video has been removed from your favorite list", Printed.Trim());

            Shown(app).SendBackButtonPressed();
            Assert.IsType<HomePage>(Shown(app));
        }

        [Fact]
        public void DrawerMenuOpensEachItemAndCloses()
        {
            App app = Start();
            var pages = new[] { ("Home", typeof(HomePage)), ("Favourite Videos", typeof(favoritePagelist)), ("All Videos", typeof(HomePage)), ("Categories", typeof(CategoryPage)) };
            foreach (var (title, page) in pages)
            {
                Drawer(app).IsPresented = true;
                TapMenu(app, title);
                Assert.IsType(page, Shown(app));
                Assert.False(Drawer(app).IsPresented);
            }
            // These actions leave the app or open a popup, so only the drawer closing is checked
            // in the loop and their effects after it.
            foreach (string title in new[] { "Rate Us", "Send Feedback", "Youtube Channel", "Website", "Other Apps", "Share Application" })
            {
                Drawer(app).IsPresented = true;
                TapMenu(app, title);
                Assert.False(Drawer(app).IsPresented);
            }

            // Each action leaves its own printed line: Open: for the listing, Browser: for the
            // three web links, Share: for the share message, while Send Feedback leaves its popup
            // on top.
            Assert.Contains("Open: " + Listing, Printed);
            Assert.IsType<SendFeedbackPopUp>(TopPopup);
            Assert.Contains("Browser: https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID", Printed);
            Assert.Contains("Browser: http://www.englishlessons.example/", Printed);
            Assert.Contains("Browser: https://play.google.com/store/apps/developer?id=Example+Developer", Printed);
            Assert.Contains("Share: Two Minute English: I liked this app 'SelvoZo'", Printed);
            Assert.Contains("https://play.google.com/store/apps/details?id=com.example.englishapp", Printed);
        }

        [Fact]
        public void SendFeedbackAsksForTextThenOpensTheMailApp()
        {
            App app = Start();
            TapMenu(app, "Send Feedback");
            PopupPage feedback = TopPopup;

            // An empty editor is expected to stack an AlertPopUp over the feedback popup.
            Button(feedback, "Send").SendClicked();
            Assert.IsType<AlertPopUp>(TopPopup);
            Button(TopPopup, "Ok").SendClicked();
            Assert.Same(feedback, TopPopup);

            Descendants(feedback).OfType<Editor>().Single().Text = "More grammar lessons";
            Button(feedback, "Send").SendClicked();
            // Launcher prints the Uri with ToString, which turns the escaped %20 back into spaces,
            // hence "body=More grammar lessons".
            Assert.Null(TopPopup);
            Assert.Contains("Launcher: mailto:feedback@englishlessons.example?subject=", Printed);
            Assert.Contains("body=More grammar lessons", Printed);

            TapMenu(app, "Send Feedback");
            Button(TopPopup, "Cancel").SendClicked();
            Assert.Null(TopPopup);
        }

        [Fact]
        public void BackOnHomeAsksForALikeAfterSixStartsElseCloses()
        {
            // Five starts plus the one below make LikeCount 6, the count at which back on Home is
            // expected to ask for a like.
            for (int i = 0; i < 5; i++)
            {
                Start();
            }
            Page home = Shown(Start());

            home.SendBackButtonPressed();
            Assert.IsType<LikeAppPopUp>(TopPopup);
            // The question's label is filled after the popup opens, so the test waits for its
            // text.
            WaitFor(() => Descendants(TopPopup).OfType<Label>().Last().Text == "Do you like  Two Minute English?");
            Answer("Yes");
            Assert.Equal(0, ApplikeModel.Get().LikeCount);
            Assert.IsType<RateAppPopUp>(TopPopup);
            Button(TopPopup, "Yes").SendClicked();
            Assert.Contains("Launcher: " + Listing, Printed);

            // No is expected to open the feedback popup and Can't Decide no popup; each answer
            // resets the count to 0.
            foreach (var (answer, next) in new[] { ("No", typeof(SendFeedbackPopUp)), ("Can't Decide", (System.Type)null) })
            {
                // Update writes the whole row, so each reset also puts IsNeverShow back to its
                // default false.
                ApplikeModel.Update(new ApplikeModel.Applike { Id = 1, LikeCount = 6 });
                home.SendBackButtonPressed();
                Answer(answer);
                Assert.Equal(0, ApplikeModel.Get().LikeCount);
                Assert.Equal(next, TopPopup?.GetType());
                // Pops once per popup, over a copy of the stack, since each PopAsync takes the top
                // entry off the list being read.
                PopupNavigation.Instance.PopupStack.ToList().ForEach(popup => PopupNavigation.Instance.PopAsync());
            }

            ApplikeModel.Update(new ApplikeModel.Applike { Id = 1, LikeCount = 6 });
            home.SendBackButtonPressed();
            Answer("Yes");
            Answer("No");
            Assert.True(ApplikeModel.Get().IsNeverShow);
            Assert.Null(TopPopup);

            // LikeCount stays 0 across this start, so a start is not counted once IsNeverShow is
            // set.
            Start();
            Assert.Equal(0, ApplikeModel.Get().LikeCount);
            // With IsNeverShow true even a count of 6 does not ask; back on Home is expected to
            // close through CloseAppWithToast, whose toast prints and whose Quit reaches
            // QuitApplication, printing "App closed" last.
            ApplikeModel.Update(new ApplikeModel.Applike { Id = 1, LikeCount = 6, IsNeverShow = true });
            Shown(Start()).SendBackButtonPressed();
            Assert.Null(TopPopup);
            Assert.Contains("Toast: Thank you for watching, see you soon", Printed);
            Assert.EndsWith("App closed", Printed.Trim());
        }

        /// <summary>
        /// Presses a button of the top popup once its texts are set.
        /// </summary>
        static void Answer(string text)
        {
            WaitFor(() => Descendants(TopPopup).OfType<Button>().Any(button => button.Text == text));
            Button(TopPopup, text).SendClicked();
        }

        [Fact]
        public void OfflineListsOpenTheNoInternetPage()
        {
            // This test object is the app's connectivity service, so the whole test runs offline.
            IsConnected = false;
            App app = Start();
            Assert.IsType<NointernetPage>(Shown(app));

            TapMenu(app, "Favourite Videos");
            Assert.IsType<NointernetPage>(Shown(app));

            TapMenu(app, "Categories");
            Page categories = Shown(app);
            ImageButton(categories, "FullPlaylist.jpg").SendClicked();
            // On the category page the full playlist button is expected to alert instead of
            // navigating, while a category tile opens the no-internet page.
            Assert.Contains("Alert: Network Error: Please check the internet connection [Ok]", Printed);
            ImageButton(categories, "img1.png").SendClicked();
            Assert.IsType<NointernetPage>(Shown(app));
        }
    }
}
