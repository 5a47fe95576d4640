/*
 * Boots the Prism application. RegisterTypes maps each page name to its view model so that
 * navigation strings such as "MenuPage" or "NavigationPage/ProgramProductPage" can be resolved.
 * OnInitialized then sets the UI culture on iOS and Android, registers the shared DataViewModel
 * with DependencyService, and picks the first screen from the saved login flag. MenuViewModel also
 * calls DisplayLogin to return to the login screen on logout.
 */
using System.Globalization;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Prism;
using Prism.Ioc;
using Prism.Unity;

using App.Shared.ViewModels;

using App.Forms.Resources;
using App.Forms.Helpers;
using App.Forms.Pages;
using App.Forms.ViewModels;
using App.Forms.DependencyServices;

namespace App.Forms
{
    public partial class App : PrismApplication
    {
        public App()
            : this(null)
        {

        }

        /// <summary>
        /// Platform projects can pass an initializer to add their own registrations; the
        /// parameterless constructor above passes null instead.
        /// </summary>
        public App(IPlatformInitializer initializer)
            : base(initializer)
        {

        }

        protected override async void OnInitialized()
        {
            //Iniciación del App
            InitializeComponent();

            //Set locale on Android & iOS
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS ||
                Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
            {
                // The same culture object feeds both the AppResources lookups and the
                // platform-side SetLocale call.
                CultureInfo ci;
                ci = DependencyService.Get<Forms.DependencyServices.ILocalize>().GetCurrentCultureInfo();
                AppResources.Culture = ci;
                DependencyService.Get<Forms.DependencyServices.ILocalize>().SetLocale(ci);
            }

            // This must run before any navigation, because the login, list, map and product view
            // models fetch DataViewModel through DependencyService.Get in their constructors, and
            // that call returns one shared global instance by default.
            DependencyService.Register<DataViewModel>();
            if (Settings.IsLoggedIn)
            {
                await NavigationService.NavigateAsync("MenuPage");
            }
            else
            {
                DisplayLogin();
            }
        }
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<LoginPage, LoginViewModel>();
            containerRegistry.RegisterForNavigation<MenuPage, MenuViewModel>();
            containerRegistry.RegisterForNavigation<StationListPage, StationListViewModel>();
            containerRegistry.RegisterForNavigation<StationMapPage, StationMapViewModel>();
            containerRegistry.RegisterForNavigation<ProductListPage, ProductListViewModel>();
            containerRegistry.RegisterForNavigation<ProgramProductPage, ProgramProductViewModel>();
            // Registering NavigationPage lets the "NavigationPage/ProgramProductPage" URI used by
            // ProductListViewModel resolve its first segment.
            containerRegistry.RegisterForNavigation<NavigationPage>();
        }

        public void DisplayLogin()
        {
            // This replaces the root page directly rather than going through NavigationService, so
            // any existing navigation stack is dropped.
            MainPage = new LoginPage();
        }
    }
}
