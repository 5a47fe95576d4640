/*
 * Forwards the page's appearing event and list item taps to the view model held in its
 * BindingContext.
 */
using System;
using App.Forms.Interfaces;
using App.Forms.ViewModels;
using App.Shared.DTO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StationListPage : ContentPage
    {
        public StationListPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Requires a BindingContext that implements INavigationMethod, since the as-cast
            // yields null otherwise.
            await (BindingContext as INavigationMethod).OnAppering();
        }

        /// <summary>
        /// Each tapped item must be a Station, and the BindingContext must be a
        /// StationListViewModel.
        /// </summary>
        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            (BindingContext as StationListViewModel).SelectItemCommand.Execute((Station)e.Item);
        }
    }
}
