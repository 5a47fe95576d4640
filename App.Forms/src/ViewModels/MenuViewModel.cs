/*
 * Backs the menu page. Its only command logs the user out by clearing the saved login flag and
 * asking the running App to show the login page again.
 */
using System.Threading.Tasks;

using Acr.UserDialogs;

using Prism.Commands;
using Prism.Navigation;

using Xamarin.Forms;

using App.Shared.ViewModels;
using App.Forms.Helpers;


namespace App.Forms.ViewModels
{
    public class MenuViewModel : BaseViewModel
    {        
        INavigationService _navigationService;

        public DelegateCommand LogOutCommand { get; private set; }
        
        public MenuViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            LogOutCommand = new DelegateCommand(async () => await OnLogOut());            
        }

        private async Task OnLogOut()
        {
            using (UserDialogs.Instance.Loading("", cancelText: null, maskType: null))
            {
                await Task.Delay(2000);
                // The flag is cleared before the page switch because App.OnInitialized reads it at
                // the next start to choose between the menu and the login page.
                Settings.IsLoggedIn = false;
                ((Forms.App)Xamarin.Forms.Application.Current).DisplayLogin();
            }
        }
    }
}
