// Stand-in for the phone: starts the app as the platform would, shows its visible page as text
// after the app has settled, and turns typed commands into touches.
using System.Globalization;
using System.Text;

using Acr.UserDialogs;
using App.Forms.CustomRenderers;
using App.Forms.DependencyServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsHost;

public class Phone
{
    readonly TextWriter _output;
    readonly MainLoop _loop = new();
    readonly ConsoleDialogs _dialogs;
    readonly Dictionary<string, Action> _taps = new();
    readonly Dictionary<string, Entry> _entries = new();
    ListView _refreshable;
    Page _visible;

    public Phone(string propertiesPath, TextWriter output)
    {
        _output = output;
        _dialogs = new ConsoleDialogs(output);
        Device.PlatformServices = new PlatformServices(_loop);
        DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
        DependencyService.RegisterSingleton<IDeserializer>(new PropertiesFile(propertiesPath));
        DependencyService.RegisterSingleton<ILocalize>(new Localize());
        UserDialogs.Instance = _dialogs;
        SynchronizationContext.SetSynchronizationContext(_loop);
        new App.Forms.App();
        Show();
    }

    /// <summary>Carries out one typed command; false once the app is closed.</summary>
    public bool Do(string line)
    {
        var command = line.Trim();
        var typed = command.StartsWith("type ") ? command.Substring(5).Split('=', 2) : null;
        if (_dialogs.Confirmation is { } confirmation)
        {
            _dialogs.Confirmation = null;
            confirmation.SetResult(command == "yes");
        }
        else if (command == "quit")
            return false;
        else if (command == "back")
        {
            if (!Back())
            {
                _output.WriteLine("[app closed]");
                return false;
            }
        }
        else if (command == "refresh" && _refreshable != null)
            _refreshable.SendRefreshing();
        else if (command.StartsWith("tap ") && _taps.TryGetValue(command.Substring(4), out var tap))
            tap();
        else if (typed?.Length == 2 && _entries.TryGetValue(typed[0].Trim(), out var entry))
            entry.Text = typed[1].Trim();
        else
        {
            _output.WriteLine($"nothing on this page answers \"{command}\"");
            return true;
        }
        Show();
        return true;
    }

    /// <summary>The device's back button: closes a modal page, else pops a page; false when nothing is left to close.</summary>
    static bool Back()
    {
        var main = Application.Current.MainPage;
        var modal = main.Navigation.ModalStack.LastOrDefault();
        if (modal == null)
            return main.SendBackButtonPressed();
        if (!modal.SendBackButtonPressed())
            main.Navigation.PopModalAsync();
        return true;
    }

    static Page VisiblePage()
    {
        var main = Application.Current.MainPage;
        var page = main.Navigation.ModalStack.LastOrDefault() ?? main;
        while (page is IPageContainer<Page> container)
            page = container.CurrentPage;
        return page;
    }

    /// <summary>Lets the app settle, tells pages that appear and disappear, then prints the screen.</summary>
    void Show()
    {
        // A real device draws while the app's async work is still running. This one prints nothing
        // until posted work is drained and no async void work is pending, or until a confirmation
        // waits on the next typed line.
        _loop.Settle(() => _dialogs.Confirmation != null);
        for (var page = VisiblePage(); page != _visible; page = VisiblePage())
        {
            _visible?.SendDisappearing();
            (_visible = page).SendAppearing();
            _loop.Settle(() => _dialogs.Confirmation != null);
        }
        _output.Write(Render());
    }

    string Render()
    {
        _taps.Clear();
        _entries.Clear();
        _refreshable = null;
        var page = VisiblePage();
        var screen = new StringBuilder($"---- {page.Title}\n");
        var toolbar = new List<string>();
        for (Element element = page; element != null; element = element.Parent)
        {
            if (element is TabbedPage tabs)
                screen.AppendLine("tabs: " + string.Join(" | ", tabs.Children.Select(tab =>
                {
                    var name = Tap(tab.Title, tab.IconImageSource, () => tabs.CurrentPage = tab);
                    return tab == tabs.CurrentPage ? $"[{name}]" : name;
                })));
            foreach (var item in (element as Page)?.ToolbarItems ?? [])
                toolbar.Add(Tap(item.Text, item.IconImageSource, ((IMenuItemController)item).Activate));
        }
        if (toolbar.Count > 0)
            screen.AppendLine("toolbar: " + string.Join(" | ", toolbar));

        foreach (var element in Descendants(page))
        {
            switch (element)
            {
                case Label label:
                    screen.AppendLine(label.Text);
                    break;
                case Entry entry:
                    _entries[entry.Placeholder ?? ""] = entry;
                    screen.AppendLine($"[{entry.Placeholder}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}]");
                    break;
                case Button button:
                    screen.AppendLine($"({Tap(button.Text, null, button.SendClicked)})");
                    break;
                case ListView list:
                    _refreshable = list.IsPullToRefreshEnabled ? list : _refreshable;
                    var row = 0;
                    foreach (var item in list.ItemsSource ?? Array.Empty<object>())
                    {
                        var cell = (ViewCell)list.ItemTemplate.CreateContent();
                        cell.BindingContext = item;
                        var index = row++;
                        var texts = Descendants(cell.View).OfType<Label>()
                            .Select(text => Tap(text.Text, null, () => list.NotifyRowTapped(index, cell)));
                        screen.AppendLine("- " + string.Join(" | ", texts));
                    }
                    break;
                case StationMap map:
                    foreach (var station in map.Stations ?? [])
                        screen.AppendLine(string.Create(CultureInfo.InvariantCulture,
                            $"* {station.Name}, {station.Address} ({station.Latitude}, {station.Longitude})"));
                    break;
            }
        }
        return screen.ToString();
    }

    /// <summary>Makes a text (else an icon's file) on the screen tappable; the first of the same name wins.</summary>
    string Tap(string text, ImageSource icon, Action tap)
    {
        var name = text ?? (icon as FileImageSource)?.File ?? "";
        _taps.TryAdd(name, tap);
        return name;
    }

    static IEnumerable<Element> Descendants(Element element)
    {
        var children = element is ListView ? [] : ((IElementController)element).LogicalChildren;
        return Enumerable.Prepend(children.SelectMany(Descendants), element);
    }
}
