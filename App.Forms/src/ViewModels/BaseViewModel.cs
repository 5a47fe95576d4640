/*
 * Base class for the app's view models. It holds bindable IsBusy, Title and IsRefreshing values
 * that raise change notifications through BindableBase.SetProperty. It also implements Prism's
 * navigation-aware callbacks as empty methods, which are not virtual, so subclasses cannot
 * override them.
 */
using App.Shared.ViewModels;

using Prism.Mvvm;
using Prism.Navigation;

namespace App.Forms.ViewModels
{
    public class BaseViewModel : BindableBase, INavigationAware, INavigatedAware, INavigatingAware
    {       
        private bool _isBusy;
        private string _title;  
        private bool _isRefreshing;

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            set
            {
                // SetProperty raises PropertyChanged only when the new value differs, so setting
                // IsBusy to its current value notifies nothing.
                SetProperty(ref _isBusy, value);
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                SetProperty(ref _title, value);
            }
        }

        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                SetProperty(ref _isRefreshing, value);
            }
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
            
        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
            
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
            
        }
    }
}
