/*
 * Binding converter that formats the value with the parameter used as a composite-format
 * specifier.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TriMobile.Converters
{
    public class StringFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is string format)
            {
                // Example: parameter "N2" and value 3.5 give "3.50". No provider is passed, so the
                // current thread culture applies, not the culture argument.
                return string.Format("{0:" + format + "}", value);
            }
            // Without a string parameter the result is an empty string, not the value unformatted.
            return "";
        }
        public object ConvertBack(object value, Type targetType, object parameter,CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
