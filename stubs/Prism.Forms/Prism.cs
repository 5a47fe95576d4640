// Stand-in for Prism.Forms, which no registry here serves: only the members this app calls,
// written from how the app calls them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Forms;

namespace Prism
{
    /// <summary>What a phone platform hands to the application; this app's platforms hand none.</summary>
    public interface IPlatformInitializer
    {
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        /// <summary>Registers a page under its class name, with no view model.</summary>
        void RegisterForNavigation<TView>() where TView : Page;

        /// <summary>Registers a page under its class name, autowired to TViewModel.</summary>
        void RegisterForNavigation<TView, TViewModel>() where TView : Page;
    }
}

namespace Prism.Mvvm
{
    public class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;

            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }

    public static class ViewModelLocator
    {
        /// <summary>
        /// Builds the view model registered for a page, or null for a page registered without one;
        /// the application sets it from its container.
        /// </summary>
        public static Func<Page, object> ViewModelFactory { get; set; }

        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool), typeof(ViewModelLocator), false,
                propertyChanged: OnAutowireViewModelChanged);

        public static bool GetAutowireViewModel(BindableObject bindable)
        {
            return (bool)bindable.GetValue(AutowireViewModelProperty);
        }

        public static void SetAutowireViewModel(BindableObject bindable, bool value)
        {
            bindable.SetValue(AutowireViewModelProperty, value);
        }

        static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var viewModel = (bool)newValue ? ViewModelFactory?.Invoke((Page)bindable) : null;
            if (viewModel != null)
                bindable.BindingContext = viewModel;
        }
    }
}

namespace Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        readonly Action<T> _execute;

        public DelegateCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        void ICommand.Execute(object parameter) => Execute((T)parameter);

        public void Execute(T parameter) => _execute(parameter);
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action execute)
            : base(_ => execute())
        {
        }
    }
}

namespace Prism.Navigation
{
    public class NavigationParameters : Dictionary<string, object>
    {
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(NavigationParameters parameters);
        void OnNavigatedTo(NavigationParameters parameters);
    }

    public interface INavigatingAware
    {
        void OnNavigatingTo(NavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware, INavigatingAware
    {
    }

    public interface INavigationService
    {
        Task NavigateAsync(string name, bool? useModalNavigation = null);
        Task GoBackAsync(bool? useModalNavigation = null);
    }

    /// <summary>
    /// Navigates from one page (or, with none, from the application): "app:///Name" and a first
    /// navigation set the MainPage, a modal one pushes onto the application's modal stack, any
    /// other pushes onto the page's NavigationPage. "A/B" builds B and pushes it into a new A.
    /// </summary>
    public class PageNavigationService : INavigationService
    {
        const string AbsolutePrefix = "app:///";
        readonly Func<string, Page> _createPage;
        readonly Page _page;

        public PageNavigationService(Func<string, Page> createPage, Page page)
        {
            _createPage = createPage;
            _page = page;
        }

        public async Task NavigateAsync(string name, bool? useModalNavigation = null)
        {
            bool absolute = name.StartsWith(AbsolutePrefix);
            Page target = null;
            foreach (var segment in name.Substring(absolute ? AbsolutePrefix.Length : 0).Split('/').Reverse())
            {
                var page = _createPage(segment);
                if (target != null)
                    await ((NavigationPage)page).PushAsync(target);
                target = page;
            }

            var application = Application.Current;
            if (absolute || _page == null)
                application.MainPage = target;
            else if (useModalNavigation == true)
                await application.MainPage.Navigation.PushModalAsync(target);
            else
                await _page.Navigation.PushAsync(target);
        }

        public async Task GoBackAsync(bool? useModalNavigation = null)
        {
            if (useModalNavigation == true)
                await Application.Current.MainPage.Navigation.PopModalAsync();
            else
                await _page.Navigation.PopAsync();
        }
    }
}
