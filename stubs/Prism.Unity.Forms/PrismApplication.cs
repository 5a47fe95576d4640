// Stand-in for Prism.Unity.Forms, which no registry here serves: the application base class of
// this app, handing its pages and view models to the Unity container.
using System;
using System.Collections.Generic;

using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Unity;
using Unity.Injection;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        protected INavigationService NavigationService { get; set; }

        protected PrismApplication(IPlatformInitializer initializer = null)
        {
            var registry = new UnityContainerRegistry();
            RegisterTypes(registry);
            ViewModelLocator.ViewModelFactory = registry.CreateViewModel;
            NavigationService = new PageNavigationService(registry.CreatePage, null);
            OnInitialized();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }

    /// <summary>
    /// Pages are registered in the container under their class names; each view model is built
    /// by the container with a navigation service for its own page.
    /// </summary>
    public class UnityContainerRegistry : IContainerRegistry
    {
        readonly IUnityContainer _container = new UnityContainer();
        readonly Dictionary<Type, Type> _viewModels = new Dictionary<Type, Type>();

        public void RegisterForNavigation<TView>() where TView : Page
        {
            // The empty constructor: NavigationPage's other one would get a blank root page.
            _container.RegisterType<Page, TView>(typeof(TView).Name, new InjectionConstructor());
        }

        public void RegisterForNavigation<TView, TViewModel>() where TView : Page
        {
            RegisterForNavigation<TView>();
            _viewModels[typeof(TView)] = typeof(TViewModel);
        }

        public Page CreatePage(string name)
        {
            return _container.Resolve<Page>(name);
        }

        public object CreateViewModel(Page page)
        {
            return _viewModels.TryGetValue(page.GetType(), out var viewModel)
                ? _container.Resolve(viewModel,
                    new DependencyOverride<INavigationService>(new PageNavigationService(CreatePage, page)))
                : null;
        }
    }
}
