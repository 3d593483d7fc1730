/*
 * Shows a popup with a heading and subheading, copied into its labels once during construction,
 * and closes itself with an animated pop when OK is clicked.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvoZo.Views.PopupPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPopUp : PopupPage
    {
        /// <summary>
        /// Changing this after construction does not update the label, since Bind runs only once.
        /// </summary>
        public string Heading { get; set; }
        public string SubHeading { get; set; }
        public AlertPopUp(string heading, string subHeading)
        {
            Heading = heading;
            SubHeading = subHeading;
            InitializeComponent();
            // Must follow InitializeComponent, which creates the labels Bind writes to.
            Bind();
        }

        private void Bind()
        {
            HeadingLbl.Text = Heading;
            SubHeadingLbl.Text = SubHeading;
        }

        private void btnOk_Clicked(object sender, EventArgs e)
        {
            // Pops the topmost popup from the popup stack without awaiting the animation.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
