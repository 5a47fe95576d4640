// Stand-in for Acr.UserDialogs, which no registry here serves: the calls this app makes. The
// platform sets UserDialogs.Instance to its own dialogs.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        /// <summary>Shows a loading dialog until the result is disposed.</summary>
        IDisposable Loading(string title, string cancelText = null, MaskType? maskType = null);

        /// <summary>Asks the user; true when the OK answer is given.</summary>
        Task<bool> ConfirmAsync(ConfirmConfig config);

        void Toast(string text);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; }
    }

    public class ConfirmConfig
    {
        public string Message { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
    }

    /// <summary>The background behind a loading dialog; this app always leaves the platform's own.</summary>
    public enum MaskType
    {
    }
}
