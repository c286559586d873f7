/*
 * Treats any DateTime other than its default value as a set date.
 */
using System;
namespace TriMobile.Common.ExtensionMethods
{
	public static class DateTimeExtensions
	{
		public static bool HasDate(this DateTime dt)
		{
			return dt != default(DateTime);
		}
	}
}
