/*
 * Backs the login screen. LoginCommand checks the typed UserName and Password against the shared
 * DataViewModel. On success it stores the logged-in flag and resets navigation to the menu; on
 * failure it shows a toast.
 */
using System.Threading.Tasks;

using Xamarin.Forms;

using Acr.UserDialogs;

using Prism.Commands;
using Prism.Navigation;

using App.Shared.ViewModels;
using App.Forms.Resources;
using App.Forms.Interfaces;
using App.Forms.Helpers;

namespace App.Forms.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        DataViewModel _data;
        private readonly INavigationService _navigationService;

        public string UserName { get; set; }
        public string Password { get; set; }
        public DelegateCommand LoginCommand { get; private set; }
        public DelegateCommand LoginGuestCommand { get; private set; }

        public LoginViewModel(INavigationService navigationService)
        {            
            _navigationService = navigationService;

            LoginCommand = new DelegateCommand(async () => await OnTapLogin());
            // The guest credentials are checked when the command runs, not when it is built, so
            // assigning _data below is still in time. If that guest check fails, OnTapLogin falls
            // back to the typed UserName and Password.
            LoginGuestCommand = new DelegateCommand(async () => await OnTapLogin(_data.Login("guest", "gake123")));

            _data = DependencyService.Get<DataViewModel>();

        }

        private async Task OnTapLogin(bool guest = false)
        {
            using (UserDialogs.Instance.Loading(AppResources.LoadingLabel, cancelText: null, maskType: null))
            {

                // This is a fixed three-second pause, shown under the loading overlay, before any
                // credential check.
                await Task.Delay(3000);

                if (guest || _data.Login(UserName, Password))
                {
                    Settings.IsLoggedIn = true;
                    await _navigationService.NavigateAsync("app:///MenuPage");
                }
                else
                {
                    UserDialogs.Instance.Toast(AppResources.AccessIncorrectLabel);
                }
            }
        }
    }
}
