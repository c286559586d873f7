/*
 * Binding converter that turns a collection into a height: item count times the integer in the
 * parameter. Example: 3 items with parameter "40" gives 120.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace TriMobile.Converters
{
    public class MultiplyEnumerableHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Through covariance, IEnumerable<object> matches collections of reference types only.
            // A List<int> or a non-integer parameter falls through to 0.
            if (value is IEnumerable<object> ie && parameter is string p && int.TryParse(p, out int koef))
            {
                return ie.Count() * koef;
            }
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
