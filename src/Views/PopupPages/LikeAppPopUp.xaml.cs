/*
 * Asks the user whether they like the app and sends them on according to the answer. Each of the
 * three buttons first calls UpdateLikeCount and then closes this popup. After that, "No" opens
 * SendFeedbackPopUp, "Yes" opens RateAppPopUp, and "Can't Decide" only closes. LoadInterface fills
 * in the visible texts after construction instead of the XAML doing so.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvoZo.Views.PopupPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LikeAppPopUp : Rg.Plugins.Popup.Pages.PopupPage
    {
        public LikeAppPopUp()
        {
            InitializeComponent();
            LoadInterface();
        }

        public async Task LoadInterface()
        {
            // The body runs on a thread-pool thread, so the label and button texts are set back on
            // the UI thread; the returned task is not awaited by the constructor.
            await Task.Run(async () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    lblHeading.Text = "Two Minute English";
                    lblSubheading.Text = "Do you like  Two Minute English?";
                    btnYes.Text = "Yes";
                    btnNo.Text = "No";
                    btnCantDecide.Text = "Can't Decide";
                });
            });
        }

        async void btnNo_Clicked(System.Object sender, System.EventArgs e)
        {
            UpdateLikeCount();
            // This popup is removed before the next one is pushed, and the push waits for the pop
            // to finish, so the two popups never show at once.
            await PopupNavigation.Instance.PopAsync(true);
            await PopupNavigation.Instance.PushAsync(new SendFeedbackPopUp(), true);
        }

        async void btnYes_Clicked(System.Object sender, System.EventArgs e)
        {
            UpdateLikeCount();
            
            await PopupNavigation.Instance.PopAsync(true);
            await PopupNavigation.Instance.PushAsync(new RateAppPopUp(), true);
        }

        async void btnCantDecide_Clicked(System.Object sender, System.EventArgs e)
        {
            UpdateLikeCount();
            await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Resets the stored LikeCount to zero, but once IsNeverShow is true the record is left as
        /// is and nothing is written.
        /// </summary>
        private void UpdateLikeCount()
        {
            Models.ApplikeModel.Applike applike = Models.ApplikeModel.Get();
            if (!applike.IsNeverShow)
            {
                applike.LikeCount = 0;
                Models.ApplikeModel.Update(applike);
            }
        }
    }
}
