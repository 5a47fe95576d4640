using System;
using System.Globalization;

using Xamarin.Forms;

namespace App.Forms.Converters
{
    /// <summary>
    /// Turns a list's tapped or selected event arguments into the item itself.
    /// </summary>
    public class ItemSelectedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as ItemTappedEventArgs)?.Item ?? (value as SelectedItemChangedEventArgs)?.SelectedItem;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
