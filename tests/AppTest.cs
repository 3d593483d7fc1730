/*
 * Base for the xUnit tests, which run one at a time because they share static state: the Forms
 * platform, Global's fields, the popup stack and Console. The constructor resets that state and
 * starts capturing output; Dispose restores the console and stops any served store. The helpers
 * find controls by walking logical children and fire them with the Forms Send methods, so no
 * renderer is needed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SelvoZo.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelvoZo.Tests
{
    /// <summary>
    /// Starts the app as host/ does, on a fresh database in a temporary folder, with a store that
    /// can't be reached unless a test serves one, and reads what it writes to standard output.
    /// </summary>
    public abstract class AppTest : IDisposable, IConnectivity
    {
        readonly StringWriter output = new StringWriter();
        /// <summary>
        /// Kept so Dispose can put the real console back for the next test.
        /// </summary>
        readonly TextWriter standardOutput = Console.Out;
        HttpListener store;

        /// <summary>
        /// The test object itself is the connectivity service (set in the constructor), so a test
        /// sets this to false to act offline.
        /// </summary>
        public bool IsConnected { get; set; } = true;

        protected AppTest()
        {
            Forms.Init();
            // On Linux .NET takes LocalApplicationData from XDG_DATA_HOME, so the database file
            // lands in a new empty folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            AppInfo.PackageName = "com.example.englishapp";
            AppInfo.VersionString = "1.0";
            // Nothing normally listens on loopback port 1, so the store read fails fast and
            // GetAndroidStoreAppVersion catches it as an AggregateException; ServeStore replaces
            // this address.
            Global.StoreUrl = "http://127.0.0.1:1/store?id=";
            CrossConnectivity.Current = this;
            // The popup stack is static, so popups left by an earlier test are popped first.
            while (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
            Console.SetOut(output);
        }

        public void Dispose()
        {
            Console.SetOut(standardOutput);
            store?.Close();
        }

        protected string Printed => output.ToString();

        protected int StoreReads { get; private set; }

        /// <summary>
        /// Serves the store's listing page on 127.0.0.1 for the app's store check.
        /// </summary>
        protected void ServeStore(string page)
        {
            // Port 0 lets the system choose a free port, which is read and released for
            // HttpListener to bind.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            store = new HttpListener();
            store.Prefixes.Add("http://127.0.0.1:" + port + "/");
            store.Start();
            Global.StoreUrl = "http://127.0.0.1:" + port + "/store?id=";
            // Answers every request with the same page on a background thread while the listener
            // runs, so the app's blocking read gets its reply.
            Task.Run(() =>
            {
                while (store.IsListening)
                {
                    HttpListenerContext context = store.GetContext();
                    StoreReads++;
                    byte[] body = System.Text.Encoding.UTF8.GetBytes(page);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        /// <summary>
        /// Every call builds and loads a new App on the same database, as a relaunch would.
        /// </summary>
        protected static App Start()
        {
            var app = new App();
            Forms.LoadApplication(app);
            return app;
        }

        protected static SideBar Drawer(App app) => (SideBar)((NavigationPage)app.MainPage).CurrentPage;

        /// <summary>
        /// The drawer's detail page in view: the top of its navigation stack.
        /// </summary>
        protected static Page Shown(App app) => ((NavigationPage)Drawer(app).Detail).Pages.Last();

        protected static PopupPage TopPopup => PopupNavigation.Instance.PopupStack.LastOrDefault();

        protected static IEnumerable<Element> Descendants(Element element)
        {
            yield return element;
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                foreach (Element descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }

        protected static ImageButton ImageButton(Element page, string source) =>
            Descendants(page).OfType<ImageButton>().Single(button => ((FileImageSource)button.Source).File == source);

        protected static Button Button(Element page, string text) =>
            Descendants(page).OfType<Button>().Single(button => button.Text == text);

        protected static List<GetData> Items(Page page) =>
            ((IEnumerable<GetData>)Descendants(page).OfType<ListView>().Single().ItemsSource).ToList();

        /// <summary>
        /// The list's rows, made from the page's own item template.
        /// </summary>
        protected static List<StackLayout> Rows(Page page)
        {
            ListView list = Descendants(page).OfType<ListView>().Single();
            return Items(page).Select(item =>
            {
                // A fresh cell per item, with the item as binding context, so the row's bindings
                // and gesture handlers work as they would on screen.
                var cell = (ViewCell)list.ItemTemplate.CreateContent();
                cell.BindingContext = item;
                return (StackLayout)cell.View;
            }).ToList();
        }

        /// <summary>
        /// The row's ClassId is compared with the ID as text, e.g. ClassId "5" for ID 5.
        /// </summary>
        protected static StackLayout Row(Page page, int id) => Rows(page).Single(row => row.ClassId == id.ToString());

        protected static void Tap(StackLayout row) => row.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(row);

        protected static void Swipe(StackLayout row, SwipeDirection direction) =>
            row.GestureRecognizers.OfType<SwipeGestureRecognizer>().Single(swipe => swipe.Direction == direction).SendSwiped(row, direction);

        protected static void Bookmark(StackLayout row) => ((ImageButton)row.Children[0]).SendClicked();

        protected static void TapMenu(App app, string title)
        {
            ListView menu = Descendants(Drawer(app).Master).OfType<ListView>().Single();
            // Titles are trimmed before comparing, and the row is tapped by its index in
            // ItemsSource.
            menu.NotifyRowTapped(((IEnumerable<Models.MasterPageItem>)menu.ItemsSource).ToList().FindIndex(item => item.Title.Trim() == title));
        }

        protected static int Favourite(int id) => Global.SQLiteConnection.ExecuteScalar<int>("SELECT favchannelid FROM channel_videos WHERE ID = ?", id);

        /// <summary>
        /// Waits for what the app does on another thread.
        /// </summary>
        protected static void WaitFor(Func<bool> condition)
        {
            // Checks up to 100 times, 50 ms apart, about five seconds in all, then asserts once
            // more so a timeout fails the test.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }
    }
}
