using Xamarin.Forms;

namespace App.Forms.Helpers
{
    /// <summary>
    /// The app's settings, kept in the application's properties so they last across starts.
    /// </summary>
    public static class Settings
    {
        public static bool IsLoggedIn
        {
            get
            {
                return Application.Current.Properties.TryGetValue(nameof(IsLoggedIn), out var value) && (bool)value;
            }
            set
            {
                Application.Current.Properties[nameof(IsLoggedIn)] = value;
                Application.Current.SavePropertiesAsync();
            }
        }
    }
}
