/*
 * Loads the XAML of the page shown instead of lists while offline.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvoZo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NointernetPage : ContentPage
    {
        public NointernetPage()
        {
            InitializeComponent();
        }
    }
}
