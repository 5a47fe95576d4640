/*
 * List page forwarding appearing and item taps to its bound view model.
 */
using App.Forms.Interfaces;
using App.Forms.ViewModels;
using App.Shared.DTO;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProductListPage : ContentPage
	{
		public ProductListPage()
		{
			InitializeComponent();
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();

			// Runs on every show, not only the first.
			await (this.BindingContext as INavigationMethod).OnAppering();
		}

		/// <summary>
		/// Each tapped row is cast to Product before the select command runs.
		/// </summary>
		void OnItemTapped(object sender, ItemTappedEventArgs e)
		{
			(this.BindingContext as ProductListViewModel).SelectItemCommand.Execute((Product)e.Item);
		}
	}
}
