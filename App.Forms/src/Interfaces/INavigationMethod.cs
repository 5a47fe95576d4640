using System.Threading.Tasks;

namespace App.Forms.Interfaces
{
    /// <summary>
    /// A view model that its page tells when it appears and disappears.
    /// </summary>
    public interface INavigationMethod
    {
        Task<bool> OnAppering();
        Task<bool> OnDisappearing();
    }
}
