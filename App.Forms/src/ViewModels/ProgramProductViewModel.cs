/*
 * Backs the modal page that sets a new price for DataViewModel.CurrenProduct. The constructor
 * copies the product's name into Title and its price into the editable Price. ProgramCommand asks
 * for confirmation, writes Price back with the current time as LastUpdate, and closes the modal.
 * CloseCommand closes it without saving.
 */
using System.Threading.Tasks;

using Xamarin.Forms;

using Prism.Commands;
using Prism.Navigation;


using Acr.UserDialogs;

using App.Shared.ViewModels;
using App.Forms.Resources;
using App.Forms.Interfaces;
using App.Forms.DependencyServices;

namespace App.Forms.ViewModels
{
    public class ProgramProductViewModel : BaseViewModel, INavigationMethod
    {        
        INavigationService _navigationService;
        DataViewModel _data;

        /// <summary>
        /// Price is a plain auto-property that raises no PropertyChanged, so assigning it in code
        /// would not refresh the view.
        /// </summary>
        public double Price { get; set; }
        public DelegateCommand ProgramCommand { get; private set; }
        public DelegateCommand CloseCommand { get; private set; }

        public ProgramProductViewModel(INavigationService navigationService)
        {
            _data = DependencyService.Get<DataViewModel>();

            // This throws if CurrenProduct is null, so ProductListViewModel must set it before
            // navigating here.
            Title = _data.CurrenProduct.Name;
            Price = _data.CurrenProduct.Price;

            _navigationService = navigationService;

            ProgramCommand = new DelegateCommand(async () => await OnEdit());
            CloseCommand = new DelegateCommand(async () => await OnClose());
        }

        private async Task OnEdit()
        {
            ConfirmConfig config = new ConfirmConfig
            {
                Message = AppResources.TitleConfirm,
                OkText = AppResources.YesConfirm,
                CancelText = AppResources.NoConfirm
            };

            var result = await UserDialogs.Instance.ConfirmAsync(config);

            // A declined confirmation leaves the product untouched and keeps the page open.
            if (result)
            {

                using (UserDialogs.Instance.Loading(AppResources.ProgrammingLabel, cancelText: null, maskType: null))
                {

                    await Task.Delay(2000);

                    // This changes the Product object held in the shared DataViewModel, which is
                    // the object the product list passed in on selection, so there is no separate
                    // copy to update.
                    _data.CurrenProduct.Price = Price;
                    _data.CurrenProduct.LastUpdate = System.DateTime.Now;

                    UserDialogs.Instance.Toast(AppResources.SuccedProgramingLabel);

                    // The call sits inside the using block, so the loading overlay stays up until
                    // the modal has been popped.
                    await _navigationService.GoBackAsync(useModalNavigation: true);

                }

            }
        }

        private async Task OnClose()
        {
            await _navigationService.GoBackAsync(useModalNavigation: true);
        }

        public Task<bool> OnAppering()
        {
            return Task.FromResult(true);
        }

        public Task<bool> OnDisappearing()
        {
            return Task.FromResult(true);
        }
    }
}
