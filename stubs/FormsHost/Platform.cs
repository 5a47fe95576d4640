// Stand-in for the phone platform (Android), which no machine here has: the main thread, the
// platform services, the settings store, the device's language and the dialogs, on the console.
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;

using Acr.UserDialogs;
using App.Forms.DependencyServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsHost;

/// <summary>
/// The main thread: runs posted work one piece at a time, and counts the app's async work
/// (async void methods tell their start and end) so the phone knows when the app has settled.
/// </summary>
class MainLoop : SynchronizationContext
{
    readonly BlockingCollection<(SendOrPostCallback Work, object State)> _queue = new();
    int _operations;

    public Thread Thread { get; } = Thread.CurrentThread;

    public override void Post(SendOrPostCallback work, object state) => _queue.Add((work, state));
    public override void OperationStarted() => Interlocked.Increment(ref _operations);
    public override void OperationCompleted() => Interlocked.Decrement(ref _operations);
    public override SynchronizationContext CreateCopy() => this;

    /// <summary>Runs posted work until the app's async work has ended or waits on the user.</summary>
    public void Settle(Func<bool> waitingForUser)
    {
        SetSynchronizationContext(this);
        while (_queue.TryTake(out var next, _operations == 0 || waitingForUser() ? 0 : Timeout.Infinite))
            next.Work(next.State);
    }
}

class PlatformServices(MainLoop loop) : IPlatformServices
{
    public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;
    public OSAppTheme RequestedTheme => OSAppTheme.Light;
    public string RuntimePlatform => Device.Android;
    public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null);
    public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
    public Color GetNamedColor(string name) => Color.Default;
    public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new();
    public void QuitApplication() => Environment.Exit(0);

    public void StartTimer(TimeSpan interval, Func<bool> callback)
    {
        Timer timer = null;
        timer = new Timer(_ => BeginInvokeOnMainThread(() => { if (!callback()) timer.Dispose(); }), null, interval, interval);
    }

    // Nothing in this app draws, hashes, downloads, opens links or stores files through these.
    public Ticker CreateTicker() => throw new NotSupportedException();
    public string GetHash(string input) => throw new NotSupportedException();
    public string GetMD5Hash(string input) => throw new NotSupportedException();
    public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
    public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
    public void OpenUriAction(Uri uri) => throw new NotSupportedException();
}

class SystemResources : ISystemResourcesProvider
{
    public IResourceDictionary GetSystemResources() => new ResourceDictionary();
}

/// <summary>Application.Properties in a file, a line a value: key, type, value.</summary>
class PropertiesFile(string path) : IDeserializer
{
    public Task<IDictionary<string, object>> DeserializePropertiesAsync()
    {
        IDictionary<string, object> properties = new Dictionary<string, object>();
        foreach (var fields in File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('\t')) : [])
            properties[fields[0]] = Convert.ChangeType(fields[2], Type.GetType(fields[1]), CultureInfo.InvariantCulture);
        return Task.FromResult(properties);
    }

    public Task SerializePropertiesAsync(IDictionary<string, object> properties)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        File.WriteAllLines(path, properties.Select(p =>
            $"{p.Key}\t{p.Value.GetType().FullName}\t{Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"));
        return Task.CompletedTask;
    }
}

/// <summary>The device's language is the machine's; the app's choice holds for every thread.</summary>
class Localize : ILocalize
{
    public CultureInfo GetCurrentCultureInfo() => CultureInfo.CurrentUICulture;

    public void SetLocale(CultureInfo ci) => CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = ci;
}

/// <summary>Dialogs on the console; a confirmation is answered by the next typed line.</summary>
class ConsoleDialogs(TextWriter output) : IUserDialogs
{
    public TaskCompletionSource<bool> Confirmation { get; set; }

    public IDisposable Loading(string title, string cancelText = null, MaskType? maskType = null)
    {
        output.WriteLine($"[loading] {title}");
        return new Closing(() => output.WriteLine("[loading closed]"));
    }

    public Task<bool> ConfirmAsync(ConfirmConfig config)
    {
        output.WriteLine($"[confirm] {config.Message} {config.OkText}/{config.CancelText} (yes/no)");
        Confirmation = new TaskCompletionSource<bool>();
        return Confirmation.Task;
    }

    public void Toast(string text) => output.WriteLine($"[toast] {text}");

    class Closing(Action close) : IDisposable
    {
        public void Dispose() => close();
    }
}
