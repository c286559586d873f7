/*
 * Binding converter that gives true only for a non-empty string. Null, non-string values and empty
 * strings give false, and the reverse direction is not supported.
 */
using System;
using System.Globalization;
using TriMobile.Common;
using Xamarin.Forms;

namespace TriMobile.Converters
{
	public class EmptyStringToBoolConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is string s && !s.IsNullOrEmpty();
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
