// Stand-in for the Forms platform of the phone: no renderer and no device. Init gives Forms the
// services it asks for; LoadApplication shows the app by printing its screen to standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static bool isInitialized;

        public static void Init()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            // Alerts are written out and answered with the cancel button.
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine("Alert: " + alert.Title + ": " + alert.Message + " [" + alert.Cancel + "]");
                alert.SetResult(false);
            });
        }

        public static void LoadApplication(Application application)
        {
            Application.SetCurrentApplication(application);
            // Pages on screen are enabled, so that their alerts are sent.
            application.DescendantAdded += (sender, e) => Enable(e.Element);
            Enable(application.MainPage);
            PrintScreen(application);
        }

        static void Enable(Element element)
        {
            if (element is Page page)
            {
                page.IsPlatformEnabled = true;
                foreach (Element child in ((IElementController)page).LogicalChildren)
                {
                    Enable(child);
                }
            }
        }

        /// <summary>
        /// Prints the page in view (the drawer's detail): its heading and each list row's title and
        /// count line; then the texts of the top popup, if one is open.
        /// </summary>
        public static void PrintScreen(Application application)
        {
            // A navigation page shows the top of its stack, as the phone's renderer does.
            Page page = application.MainPage;
            while (page is NavigationPage || page is MasterDetailPage)
            {
                page = page is NavigationPage navigation ? navigation.Pages.Last() : ((MasterDetailPage)page).Detail;
            }
            Console.WriteLine("== " + page.GetType().Name);
            foreach (Element element in Visible(page))
            {
                if (element is Label label)
                {
                    Console.WriteLine(label.Text);
                }
                else if (element is ListView list && list.ItemsSource != null)
                {
                    foreach (object item in list.ItemsSource)
                    {
                        var cell = (ViewCell)list.ItemTemplate.CreateContent();
                        cell.BindingContext = item;
                        List<Label> texts = Visible(cell.View).OfType<Label>().ToList();
                        Console.WriteLine("- " + texts.First().Text + " | " + texts.Last().Text);
                    }
                }
            }
            PopupPage popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup != null)
            {
                Console.WriteLine("== " + popup.GetType().Name);
                foreach (Element element in Visible(popup))
                {
                    if (element is Label label)
                    {
                        Console.WriteLine(label.Text);
                    }
                    else if (element is Button button)
                    {
                        Console.WriteLine("[" + button.Text + "]");
                    }
                }
            }
        }

        static IEnumerable<Element> Visible(Element element)
        {
            yield return element;
            if (element is ListView)
            {
                yield break;
            }
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                foreach (Element descendant in Visible(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
