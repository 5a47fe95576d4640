using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Prism's AutowireViewModel in the XAML attaches the login view model.
        /// </summary>
        public LoginPage()
        {
            InitializeComponent();
        }
    }
}
