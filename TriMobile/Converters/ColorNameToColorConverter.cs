/*
 * Binding converter that turns a colour given as text into a Xamarin.Forms Color. Non-string and
 * empty values become Transparent.
 */
using System;
using System.Globalization;
using TriMobile.Common;
using Xamarin.Forms;

namespace TriMobile.Converters
{
    public class ColorNameToColorConverter : IValueConverter
    {
        private static readonly ColorTypeConverter _colorTypeConverter = new ColorTypeConverter();
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string colorName && !colorName.IsNullOrEmpty())
            {
                // Parsing uses the invariant form that XAML itself accepts, so a name such as
                // "Red" or a hex string such as "#FF0000" works.
                return _colorTypeConverter.ConvertFromInvariantString(colorName);
            }
            return Color.Transparent;
        }
        public object ConvertBack(object value, Type targetType, object parameter,CultureInfo culture)
        {
            // Only one direction is supported.
            throw new NotImplementedException();
        }
    }
}
