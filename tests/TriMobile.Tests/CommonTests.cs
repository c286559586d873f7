/*
 * Calls the app's small helpers directly: the list, number and object extension methods and the
 * command classes. Each test feeds edge cases such as null, empty and mixed-type input and asserts
 * exact results. The number test switches CurrentCulture and then restores it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using TriMobile.Common;
using TriMobile.Common.ExtensionMethods;
using TriMobile.Models;
using Xunit;

namespace TriMobile.Tests
{
    public class CommonTests
    {
        [Fact]
        public void ListExtensions_SkipNullRemoveMatchesAndFilterByType()
        {
            ((IEnumerable)null).ForEach(o => throw new Exception());
            ((IEnumerable<int>)null).ForEach(i => throw new Exception());

            var numbers = new ObservableCollection<int> { 1, 2, 3, 4 };
            numbers.RemoveAll(n => n % 2 == 0);
            Assert.Equal(new[] { 1, 3 }, numbers);

            // ToNullIfEmpty gives null for an empty or null list; otherwise it gives back the same
            // instance, not a copy.
            Assert.Null(new List<int>().ToNullIfEmpty());
            Assert.Null(((List<int>)null).ToNullIfEmpty());
            var list = new List<int> { 1 };
            Assert.Same(list, list.ToNullIfEmpty());

            // The typed ToList and ToArray keep only items of that type, so 1, "a", 2 gives 1, 2
            // for int and "a" for string.
            var mixed = new ArrayList { 1, "a", 2 };
            Assert.Equal(new List<int> { 1, 2 }, mixed.ToList<int>());
            Assert.Equal(new[] { "a" }, mixed.ToArray<string>());
        }

        [Fact]
        public void NumberExtensions_CompareWithinToleranceAndRoundToEven()
        {
            // The double tolerance lies between 1e-7 and 1e-5. Prices are looser: 10.004 and
            // 9.996, a gap of 0.008, count as equal, while 10.01 and 10 do not.
            Assert.True(1.0000001.IsDoubleEqualTo(1));
            Assert.False(1.00001.IsDoubleEqualTo(1));
            Assert.True(1.0000001f.IsFloatEqualTo(1f));
            Assert.True(10.004.IsPriceEqualTo(9.996));
            Assert.False(10.01.IsPriceEqualTo(10));
            // Midpoints round to even: 2.5 gives 2, 3.5 gives 4, and 2.125, which is exact in
            // binary, gives 2.12 as both a double and a float.
            Assert.Equal(2.12, 2.125.Round2());
            Assert.Equal(2, 2.5.Round());
            Assert.Equal(2.12f, 2.125f.Round2());
            Assert.Equal(4f, 3.5f.Round());

            var culture = CultureInfo.CurrentCulture;
            // ru-RU writes 1,5, so the expected dot shows that ToInvariantString ignores the
            // current culture.
            CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
            Assert.Equal("1.5", 1.5.ToInvariantString());
            CultureInfo.CurrentCulture = culture;
        }

        [Fact]
        public void ObjectExtensions_DuplicateByReferenceAndListPropertyValues()
        {
            Assert.True(((object)null).IsNull());
            Assert.True(new object().IsNotNull());

            var office = new OfficeInfo { Name = "Офис", IsDefault = true, Parent = new OfficeInfo() };
            // The duplicate is a new object with the same property values, but reference-typed
            // values such as Parent are shared rather than copied.
            var copy = office.CreateDuplicateDerived<OfficeInfo>();
            Assert.NotSame(office, copy);
            Assert.Equal(("Офис", true), (copy.Name, copy.IsDefault));
            Assert.Same(office.Parent, copy.Parent);

            Assert.Equal("null", ((object)null).GetPropertyValuesString());
            // The expected format is the type name, a colon, then each property as name = value,
            // joined by semicolons with no space.
            Assert.Equal("Tuple`2: Item1 = 1;Item2 = б", Tuple.Create(1, "б").GetPropertyValuesString());
        }

        [Fact]
        public void Commands_RunTheirActionAndAnswerCanExecute()
        {
            object received = null;
            var command = new SimpleCommand(p => received = p);
            command.Execute("п");
            Assert.Equal("п", received);
            Assert.True(command.CanExecute(null));
            Assert.False(new SimpleCommand(p => { }, p => p != null).CanExecute(null));

            var calls = 0;
            // Execute returns the function's value, and the ICommand path runs the function too,
            // so calls reaches 2.
            var function = new SimpleFunction<int>(p => ++calls * 10);
            Assert.Equal(10, function.Execute(null));
            ((ICommand)function).Execute(null);
            Assert.Equal(2, calls);

            var typed = new SimpleCommand<int>(i => received = i);
            typed.Execute(7);
            Assert.Equal(7, received);
            // The typed command casts its parameter, so a string throws InvalidCastException and
            // null, unboxed to int, throws NullReferenceException.
            Assert.Throws<InvalidCastException>(() => typed.Execute("7"));
            Assert.Throws<NullReferenceException>(() => typed.Execute(null));
        }
    }
}
