/*
 * Lists the current user's stations and feeds the map. OnAppering resets DataViewModel.MapStations
 * to all of CurrentUser.Stations on every call, but fills the visible list only on its first call.
 * Selecting a station makes it CurrenStation, narrows MapStations to that one station and pushes
 * the product list, so a map view model reloading afterwards gets just that station.
 */
using System.Threading.Tasks;
using System.Collections.ObjectModel;

using Prism.Commands;
using Prism.Navigation;

using App.Shared.ViewModels;
using Xamarin.Forms;
using App.Shared.DTO;
using App.Forms.Resources;
using App.Forms.Interfaces;

namespace App.Forms.ViewModels
{
    public class StationListViewModel : BaseViewModel, INavigationMethod
    {
        INavigationService _navigationService;
        bool _canRefresh = true;
        DataViewModel _data;

        public ObservableCollection<Station> Stations { get; private set; }

        public DelegateCommand<Station> SelectItemCommand { get; private set; }
        public DelegateCommand RefreshingCommand { get; private set; }

        public StationListViewModel(INavigationService navigationService)
        {
            Title = AppResources.GasStationLabel;
            _navigationService = navigationService;

            Stations = new ObservableCollection<Station>();

            SelectItemCommand = new DelegateCommand<Station>(async (station) => await OnStationItemSlected(station));
            RefreshingCommand = new DelegateCommand(async () => await ReloadData());

            _data = DependencyService.Get<DataViewModel>();
        }

        private async Task OnStationItemSlected(Station station)
        {
            _data.CurrenStation = station;
            // The field gets a new one-item list rather than being edited in place, so any list
            // read from MapStations earlier stays unchanged.
            _data.MapStations = new System.Collections.Generic.List<Station>() { station };
            await _navigationService.NavigateAsync("ProductListPage");
        }

        private async Task ReloadData()
        {
            IsBusy = true;

            Stations.Clear();

            await Task.Delay(1500);

            // This reads CurrentUser, so a user must already be set on the shared DataViewModel.
            foreach (Station station in _data.CurrentUser.Stations)
                Stations.Add(station);

            await Task.FromResult(true);

            IsBusy = false;            
        }

        public async Task<bool> OnAppering()
        {
            // This runs before the _canRefresh check so that returning from a station's products
            // restores the full set for the map. For example, a user with three stations has a
            // one-item list after selecting one, and gets all three back here.
            _data.MapStations = new System.Collections.Generic.List<Station>(_data.CurrentUser.Stations);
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
