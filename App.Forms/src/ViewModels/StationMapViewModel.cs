/*
 * Supplies the map page with the stations in DataViewModel.MapStations. OnAppering copies that
 * list on every call, so the view model holds whichever list the station screens last set.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Forms;

using App.Shared.DTO;
using App.Shared.ViewModels;
using App.Forms.Resources;
using App.Forms.Interfaces;

namespace App.Forms.ViewModels
{
    public class StationMapViewModel : BaseViewModel, INavigationMethod
    {
        private List<Station> _stations;
        DataViewModel _data;

        public List<Station> Stations
        {
            get { return _stations; }
            set
            {
                SetProperty(ref _stations, value);
            }
        }

        public StationMapViewModel()
        {
            Title = AppResources.LocationsLabel;

            _data = DependencyService.Get<DataViewModel>();

            Stations = new List<Station>();          
        }

        public async Task<bool> OnAppering()
        {
            await ReloadData();

            return true;
        }

        public Task<bool> OnDisappearing()
        {            
            return Task.FromResult(true);
        }

        private async Task ReloadData()
        {
            IsBusy = true;

            Stations.Clear();

            // Assigning a new list, rather than refilling the old one, makes SetProperty raise
            // PropertyChanged for Stations. Adding items to the same List instance would not
            // notify the view.
            Stations = new List<Station>(_data.MapStations);

            await Task.FromResult(true);

            IsBusy = false;
        }
    }
}
