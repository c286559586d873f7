/*
 * Holds shared values: a small tolerance for comparing doubles, one kopeck, dd.MM.yyyy date
 * display formats, and a base date of 1 January 1900.
 */
using System;

namespace TriMobile.Common
{
    public class Constants
    {
        public static DateTime DateZero = DateTime.Parse(DateZeroString);
        public const double Epsilon = 0.000001;
        public const double OneKopeck = 0.01;
        public const string DateAndTimeFormat = "dd.MM.yyyy HH:mm";
        public const string DateFormat = "dd.MM.yyyy";
        public const string DateZeroString = "01/01/1900";
        /// <summary>
        /// The static fields are initialised in the order they are written, so DateZero is already
        /// parsed when its year is read here.
        /// </summary>
        public static int YearZero = DateZero.Year;
    }
}
