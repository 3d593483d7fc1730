/*
 * Shows an update prompt: the constructor fills in its text, Later closes it, and Update closes it
 * then opens the store listing for this app's package name.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvoZo.Views.PopupPages 
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UpdateAppPopUp : Rg.Plugins.Popup.Pages.PopupPage 
	{
		public UpdateAppPopUp ()
		{
			InitializeComponent ();
			// Not awaited, so the constructor returns before the text appears.
			LoadInterface();
		}

		public async Task LoadInterface () => await Task.Run(async () => {
			// The text is posted back to the main thread because controls are changed there.
			Device.BeginInvokeOnMainThread(() => {
			  lblHeading.Text = "Update Available";
			  lblSubheading.Text = "There's a new version avaialble.";
			  btnUpdate.Text = "Update Now";
			  btnLater.Text = "Later";
			});
			});

		async void btnLater_Clicked (object sender, System.EventArgs e)
		{
			await PopupNavigation.Instance.PopAsync();
		}

		async void btnUpdate_Clicked (object sender, System.EventArgs e)
		{
			await PopupNavigation.Instance.PopAsync();
			// The popup is removed before the store opens.
			await Launcher.OpenAsync(new Uri("http://play.google.com/store/apps/details?id="+AppInfo.PackageName));
		}
	}
}
