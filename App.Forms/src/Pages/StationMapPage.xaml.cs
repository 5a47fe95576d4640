/*
 * Code-behind for a compiled XAML page whose constructor only builds the layout declared in
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StationMapPage : ContentPage
    {
        public StationMapPage()
        {
            InitializeComponent();
        }
    }
}
