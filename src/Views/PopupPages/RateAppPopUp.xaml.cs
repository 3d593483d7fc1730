/*
 * Offers to open the app's store page so the user can rate it. "No" sets IsNeverShow on the stored
 * Applike record and then closes; this also stops LikeAppPopUp from resetting LikeCount. "Yes"
 * closes and then opens the store listing. LoadInterface sets the texts on the main thread, as in
 * LikeAppPopUp.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;


namespace SelvoZo.Views.PopupPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RateAppPopUp : PopupPage
    {
        public RateAppPopUp()
        {
            InitializeComponent();
            LoadInterface();
        }

        public async Task LoadInterface()
        {
            await Task.Run(async () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    lblHeading.Text = "Two Minute English";
                    lblSubheading.Text = "Will you show your love by rating us 5 * on the play store ?";
                    btnYes.Text = "Yes";
                    btnNo.Text = "No";
                });
            });
        }

        private async void btnNo_Clicked(object sender, EventArgs e)
        {
            Models.ApplikeModel.Applike applike = Models.ApplikeModel.Get();
            // The record is written only when the flag actually changes, so a second "No" makes no
            // update.
            if (!(applike.IsNeverShow))
            {
                applike.IsNeverShow = true;
                Models.ApplikeModel.Update(applike);
            }

            await PopupNavigation.Instance.PopAsync();
        }

        private async void btnYes_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync();
            // The link is built from AppInfo.PackageName, so it points at whichever package is
            // running this code.
            await Launcher.OpenAsync(new Uri("http://play.google.com/store/apps/details?id=" + AppInfo.PackageName));
        }
    }
}
