/*
 * Lists the products of the station stored in DataViewModel.CurrenStation and uses that station's
 * name as the title. OnAppering loads the list only on its first call; later reloads come from
 * RefreshingCommand. Selecting a product stores it as CurrenProduct and opens the programming page
 * modally, and that page reads the value in its constructor.
 */
using System.Threading.Tasks;
using System.Collections.ObjectModel;

using Prism.Commands;
using Prism.Navigation;

using App.Shared.DTO;
using App.Shared.ViewModels;
using Xamarin.Forms;
using App.Forms.Interfaces;

namespace App.Forms.ViewModels
{
    public class ProductListViewModel : BaseViewModel, INavigationMethod
    {
        INavigationService _navigationService;
        bool _canRefresh = true;
        DataViewModel _data;

        public ObservableCollection<Product> Products { get; private set; }

        public DelegateCommand<Product> SelectItemCommand { get; private set; }
        public DelegateCommand RefreshingCommand { get; private set; }

        public ProductListViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            Products = new ObservableCollection<Product>();

            SelectItemCommand = new DelegateCommand<Product>(async (product) => await OnProductItemSelected(product));
            RefreshingCommand = new DelegateCommand(async () => await ReloadData());

            _data = DependencyService.Get<DataViewModel>();
            // CurrenStation must already be set when this view model is created;
            // StationListViewModel sets it before navigating here.
            Title = _data.CurrenStation.Name;
        }

        private async Task OnProductItemSelected(Product product)
        {
            _data.CurrenProduct = product;
            // CurrenProduct is assigned before navigating because ProgramProductViewModel reads it
            // as it is constructed. The URI wraps the modal page in a NavigationPage.
            await _navigationService.NavigateAsync("NavigationPage/ProgramProductPage", useModalNavigation: true);
        }

        private async Task ReloadData()
        {
            IsBusy = true;

            // The list is cleared before the one-second delay, so it shows empty while reloading.
            Products.Clear();

            await Task.Delay(1000);

            foreach (Product product in _data.CurrenStation.Products)
                Products.Add(product);

            await Task.FromResult(true);

            IsBusy = false;

        }

        public async Task<bool> OnAppering()
        {
            // _canRefresh becomes false after the first call, so coming back from the modal page
            // keeps the current list instead of reloading it.
            if (_canRefresh == false)
                return await Task.FromResult(true);

            _canRefresh = false;

            await ReloadData();

            return true;
        }

        public Task<bool> OnDisappearing()
        {
            return Task.FromResult(true);
        }
    }
}
