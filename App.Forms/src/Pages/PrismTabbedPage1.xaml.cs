/*
 * Tabbed page whose tabs come from its compiled XAML; the constructor only loads that markup.
 */
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrismTabbedPage1 : TabbedPage
    {
        public PrismTabbedPage1()
        {
            InitializeComponent();
        }
    }
}
