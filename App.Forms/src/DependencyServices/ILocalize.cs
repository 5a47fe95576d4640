using System.Globalization;

namespace App.Forms.DependencyServices
{
    /// <summary>
    /// The device's language; each platform implements it.
    /// </summary>
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale(CultureInfo ci);
    }
}
