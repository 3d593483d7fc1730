// Stand-in for Rg.Plugins.Popup's PopupNavigation: the stack of open popups, the top one last.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        readonly List<PopupPage> popupStack = new List<PopupPage>();

        public static PopupNavigation Instance { get; } = new PopupNavigation();

        public IReadOnlyList<PopupPage> PopupStack => popupStack;

        /// <summary>
        /// Unlike the real PopupNavigation, which shows the page and plays its animation when
        /// animate is true, this only adds the page to the list.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            popupStack.Add(page);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Here the top page is only taken off the list, not off a screen.
        /// </summary>
        public Task PopAsync(bool animate = true)
        {
            popupStack.RemoveAt(popupStack.Count - 1);
            return Task.CompletedTask;
        }
    }
}
