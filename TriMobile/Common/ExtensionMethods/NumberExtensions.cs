/*
 * Compares doubles and floats within Constants.Epsilon, rounds them to a chosen number of
 * decimals, and formats doubles independent of the current culture.
 */
using System;
using System.Globalization;

namespace TriMobile.Common.ExtensionMethods
{
	public static class NumberExtensions
	{
        public static bool IsDoubleEqualTo(this double val1, double val2)
        {
            return (Math.Abs(val1 - val2) < Constants.Epsilon);
        }

        public static bool IsFloatEqualTo(this float val1, float val2)
        {
            return (Math.Abs(val1 - val2) < Constants.Epsilon);
        }

        /// <summary>
        /// Both prices are rounded to two decimals before comparing, so 1.004 and 0.996 both become
        /// 1.00 and count as equal.
        /// </summary>
        public static bool IsPriceEqualTo(this double val1, double val2)
        {
            return (Math.Abs(Round2(val1) - Round2(val2)) < Constants.Epsilon);
        }

        public static double Round2(this double val)
        {
            return Math.Round(val,2);
        }

        /// <summary>
        /// Math.Round uses banker's rounding by default, so 2.5 rounds to 2 and 3.5 rounds to 4.
        /// </summary>
        public static double Round(this double val, int decPoints = 0)
        {
            return Math.Round(val, decPoints);
        }

        public static float Round2(this float val)
        {
            return (float)Math.Round(val, 2);
        }

        public static float Round(this float val, int decPoints = 0)
        {
            return (float)Math.Round(val, decPoints);
        }

        public static string ToInvariantString(this double val)
        {
            return val.ToString(CultureInfo.InvariantCulture);
        }
	}
}
