/*
 * Exposes a chain of selections, user, then station, then product, for data binding, and raises
 * PropertyChanged when one changes. Users come from a DataRepository created by the constructor.
 * Each selection is kept as an integer position, and each getter reads through the selection above
 * it: CurrenProduct goes through CurrenStation, which goes through CurrentUser. Login asks the
 * repository for a matching user and, if one is found, makes it the current user.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Collections;

using App.Shared.DTO;
using App.Shared.Repositories;

namespace App.Shared.ViewModels
{
    public class DataViewModel : INotifyPropertyChanged
    {

        DataRepository repository;
        public IList<User> Users { get { return repository.Users; } }

        /// <summary>
        /// All three start at zero. Each indexes a different list: currentUser into
        /// repository.Users, currentStation into the current user's Stations, and currentProduct
        /// into the current station's Products.
        /// </summary>
        private int currentUser;
        private int currentStation;
        private int currentProduct;


        public DataViewModel()
        {
            repository = new DataRepository();
        }

        private List<Station> _mapStations;

        public event PropertyChangedEventHandler PropertyChanged;

        public List<Station> MapStations
        {

            get { return _mapStations; }
            // The event, named "MapStations", is raised only when the new list is a different
            // object, because Equals on List<T> compares references.
            set { ChangePropertyValue<List<Station>>(ref _mapStations, value); }

        }

        public User CurrentUser
        {
            get
            {
                return repository.Users[currentUser];
            }
            set
            {
                // Only the position is stored. A user not in the list gives -1 and is ignored
                // without any event. Assigning the already current user still raises
                // PropertyChanged.
                int index = repository.Users.IndexOf(value);
                if (index >= 0)
                {
                    currentUser = index;
                    RaisePropertyChanged();
                }
            }
        }

        public Station CurrenStation
        {
            get
            {
                // The result depends on both currentUser and currentStation, so choosing another
                // user changes which station this index picks.
                return CurrentUser.Stations[currentStation];
            }
            set
            {
                int index = CurrentUser.Stations.IndexOf(value);
                if (index >= 0)
                {
                    currentStation = index;
                    RaisePropertyChanged();
                }
            }
        }

        public Product CurrenProduct 
        {
            get
            {
                return CurrenStation.Products[currentProduct];
            }
            set
            {
                int index = CurrenStation.Products.IndexOf(value);
                if(index >= 0)
                {
                    currentProduct = index;
                    RaisePropertyChanged();
                }
            }
        }

        public bool Login(string userName, string password)
        {
            var user = repository.FindByUserNameAndPassword(userName, password);
            // On failure the current selection is left unchanged.
            if (user == null) return false;

            CurrentUser = user;
            return true;
        }

        /// <summary>
        /// Returns true only when the field was replaced and the event raised.
        /// </summary>
        private bool ChangePropertyValue<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            if (!Equals(field, value))
            {
                field = value;
                RaisePropertyChanged(propertyName);
                return true;
            }
            return false;
        }

        private void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
