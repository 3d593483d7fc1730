/*
 * Both handlers act on the shared PopupNavigation stack, whose PopAsync removes whatever is on
 * top, so each assumes this popup is on top when its button is pressed.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace SelvoZo.Views.PopupPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendFeedbackPopUp : PopupPage
    {
        public SendFeedbackPopUp()
        {
            InitializeComponent();
        }

        private async void btnCancel_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Empty feedback keeps this popup open under an alert; otherwise the mail app opens with
        /// the feedback as the body.
        /// </summary>
        private async void btnSend_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtFeedback.Text))
            {
                // Pushed over this popup, so closing the alert returns to the feedback popup with
                // its text intact.
                await PopupNavigation.Instance.PushAsync(new AlertPopUp("Send Feedback", "Please write your feedback"), true);
                return;
            }
            await PopupNavigation.Instance.PopAsync(true);
            // EscapeDataString percent-encodes subject and body, so spaces, & or = in the feedback
            // stay inside the body parameter.
            await Launcher.OpenAsync(new Uri("mailto:feedback@englishlessons.example?subject=" + Uri.EscapeDataString("Two Minute English Feedback") + "&body=" + Uri.EscapeDataString(txtFeedback.Text)));
        }
    }
}
