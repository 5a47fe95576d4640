/*
 * Tabbed shell whose tab switches trigger the station map view model's appearing logic.
 */
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MenuPage : TabbedPage
	{
		public MenuPage()
		{
			InitializeComponent();
		}

		protected override async void OnCurrentPageChanged()
		{
			base.OnCurrentPageChanged();
			var mypage = CurrentPage as NavigationPage;
			// Runs only when the map is on top of the selected tab's stack.
			if (mypage.CurrentPage is StationMapPage page)
			{
				await (page.BindingContext as ViewModels.StationMapViewModel).OnAppering();
			}
		}
	}
}
