/*
 * Binding converter that gives true when a service-usage state counts as waiting, and false for
 * any other value, including non-state objects.
 */
using System;
using System.Globalization;
using Ralnevio.Interfaces.WebInterfaces.Models;
using TriMobile.Common;
using Xamarin.Forms;

namespace TriMobile.Converters
{
	public class IsStateWaitingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is AssignmentServiceUsageState s)
            {
                // The test is on the enum member's name, so every state whose name contains
                // "Waiting" matches. AssignmentServiceUsageInfo.IsPaused uses the same test.
                return s.ToString().Contains("Waiting");
            }
            return false;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
