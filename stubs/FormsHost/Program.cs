// The start of the phone stand-in: `dotnet run --project stubs/FormsHost`, then one command a line
// (tap TEXT, type PLACEHOLDER = TEXT, refresh, back, quit). FORMSHOST_PROPERTIES names the file
// that keeps the app's properties, the remembered login among them.
using FormsHost;

var path = Environment.GetEnvironmentVariable("FORMSHOST_PROPERTIES")
    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FormsHost", "properties.txt");
var phone = new Phone(path, Console.Out);
while (Console.ReadLine() is { } line && phone.Do(line))
{
}
