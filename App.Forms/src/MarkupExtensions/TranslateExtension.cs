using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using App.Forms.Resources;

namespace App.Forms.MarkupExtensions
{
    /// <summary>
    /// The AppResources string named by Text, in the culture the app has set.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return Text == null ? "" : AppResources.ResourceManager.GetString(Text, AppResources.Culture);
        }
    }
}
