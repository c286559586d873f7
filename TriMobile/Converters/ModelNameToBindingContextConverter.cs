/*
 * Finds a view model by its type name among the logical descendants of an Element, then follows a
 * dot-separated property path on it. The parameter must name that path. A missing model or
 * property throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TriMobile.Common;
using Xamarin.Forms;

namespace TriMobile.Converters
{
	public class ModelNameToBindingContextConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
			{
				// A null value gives false, not null, so a binding target that expects an object
				// receives a bool here.
				return false;
			}
			if (!(value is Element elem) || !(parameter is string paramPath) || paramPath.IsNullOrEmpty())
			{
				throw new ArgumentException($"{nameof(ModelNameToBindingContextConverter)}: type of value is not Element or parameter is not a name or path of ViewModel");
			}
			var lst = new List<Element>();
			GetLogicalChildren(elem, lst);
			var paths = paramPath.Split('.');
			// Descendants are collected depth-first, parents before children, and the first
			// BindingContext whose simple type name matches wins; namespaces are ignored. Example:
			// "OrderViewModel.Items" finds a descendant bound to OrderViewModel and then returns
			// its public Items property.
			var got = lst.FirstOrDefault(e => e.BindingContext?.GetType().Name == paths[0])?.BindingContext;

			if (got == null)
			{
				throw new ArgumentException($"{nameof(ModelNameToBindingContextConverter)}: BindingContext named {paths[0]} is not found in children of {value}");
			}

			foreach (var path in paths.Skip(1))
			{
				var t = got.GetType();
				var prop = t.GetProperty(path, BindingFlags.Public | BindingFlags.Instance);
				if (prop == null)
				{
					throw new ArgumentException($"{nameof(ModelNameToBindingContextConverter)}: There's no property named \"{path}\" at model \"{t.Name}\"");
				}
				// Each step reads a public instance property of the object produced by the step
				// before it.
				got = prop.GetValue(got);
			}

			return got;
		}

		/// <summary>
		/// Recurses through LogicalChildren, so grandchildren and deeper elements are included, in
		/// pre-order.
		/// </summary>
		private static void GetLogicalChildren(Element elem, List<Element> resList)
		{
			foreach (var chld in elem.LogicalChildren)
			{
				if (chld is Element chldElem)
				{
					resList.Add(chldElem);
					GetLogicalChildren(chldElem, resList);
				}
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Reverse binding passes null back.
			return null;
		}
	}
}
