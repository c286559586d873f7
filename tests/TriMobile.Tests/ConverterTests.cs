using System;
using System.Collections.Generic;
using Ralnevio.Interfaces.WebInterfaces.Models;
using TriMobile.Converters;
using TriMobile.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace TriMobile.Tests
{
    public class ConverterTests
    {
        private static object Convert(IValueConverter converter, object value, object parameter = null)
        {
            return converter.Convert(value, typeof(object), parameter, null);
        }

        [Fact]
        public void ColorNameToColor_ParsesANameAndGivesTransparentForNoName()
        {
            var converter = new ColorNameToColorConverter();
            // Any value that is not a color name gives Transparent; here that is an empty string
            // and the number 5.
            Assert.Equal(Color.LightGreen, Convert(converter, "LightGreen"));
            Assert.Equal(Color.Transparent, Convert(converter, ""));
            Assert.Equal(Color.Transparent, Convert(converter, 5));
        }

        [Fact]
        public void EmptyStringToBool_IsTrueOnlyForANonEmptyString()
        {
            var converter = new EmptyStringToBoolConverter();
            Assert.Equal(true, Convert(converter, "ошибка"));
            Assert.Equal(false, Convert(converter, ""));
            Assert.Equal(false, Convert(converter, null));
        }

        [Fact]
        public void IsStateWaiting_IsTrueForWaitingStatesOnly()
        {
            var converter = new IsStateWaitingConverter();
            Assert.Equal(true, Convert(converter, AssignmentServiceUsageState.SmokeBreakWaiting));
            Assert.Equal(false, Convert(converter, AssignmentServiceUsageState.Processing));
            // Only the enum value counts: a state's name passed as a string gives false.
            Assert.Equal(false, Convert(converter, "PartsWaiting"));
        }

        [Fact]
        public void MultiplyEnumerableHeight_MultipliesTheCountByTheParameter()
        {
            var converter = new MultiplyEnumerableHeightConverter();
            // The result is the count times the numeric parameter, 4 × 40 = 160, but only for a
            // list of strings; a list of ints, or a parameter that is not a number, gives 0.
            Assert.Equal(160, Convert(converter, new List<string> { "a", "b", "c", "d" }, "40"));
            Assert.Equal(0, Convert(converter, new List<int> { 1, 2 }, "40"));
            Assert.Equal(0, Convert(converter, new List<string> { "a" }, "сорок"));
        }

        [Fact]
        public void StringFormat_FormatsWithTheParameterOrGivesEmpty()
        {
            var converter = new StringFormatConverter();
            // With the format parameter the date comes out as 14.12.2026 09:05; with no parameter
            // the result is an empty string.
            Assert.Equal("14.12.2026 09:05", Convert(converter, new DateTime(2026, 12, 14, 9, 5, 0), Common.Constants.DateAndTimeFormat));
            Assert.Equal("", Convert(converter, new DateTime(2026, 12, 14)));
        }

        [Fact]
        public void ModelNameToBindingContext_WalksChildrenToTheNamedModelAndItsPath()
        {
            Forms.Init(null, null);
            var converter = new ModelNameToBindingContextConverter();
            var model = new MessageBoxViewModel();
            var root = new StackLayout { Children = { new Label(), new ContentView { Content = new StackLayout { BindingContext = model } } } };
            // The parameter names a view model type and, after a dot, one of its members. The
            // converter finds the descendant whose BindingContext has that type, here two levels
            // below the root, and returns the model itself or that member's value.
            Assert.Same(model.AcceptCommand, Convert(converter, root, "MessageBoxViewModel.AcceptCommand"));
            Assert.Same(model, Convert(converter, root, "MessageBoxViewModel"));
            // A null element gives false, while a non-element value, a model type missing from the
            // tree or a missing member throws ArgumentException.
            Assert.Equal(false, Convert(converter, null, "MessageBoxViewModel"));

            Assert.Throws<ArgumentException>(() => Convert(converter, "не элемент", "MessageBoxViewModel"));
            Assert.Throws<ArgumentException>(() => Convert(converter, root, "SettingsViewModel.ScanCommand"));
            Assert.Throws<ArgumentException>(() => Convert(converter, root, "MessageBoxViewModel.NoSuchCommand"));
        }
    }
}
