/*
 * Null checks plus reflection helpers that copy an object's public instance properties into a new
 * derived instance or render them as one line of text.
 */
using System.Linq;

namespace TriMobile.Common.ExtensionMethods
{
	public static class ObjectExtensions
	{
        public static bool IsNull(this object obj)
        {
            return obj == null;
        }

        public static bool IsNotNull(this object obj)
        {
            return obj != null;
        }

        /// <summary>
        /// Copies each public instance property of the source's runtime type into a new TDerived;
        /// SetValue needs the target to be of that type, so TDerived must derive from it, and a
        /// property without a setter makes SetValue throw.
        /// </summary>
        public static TDerived CreateDuplicateDerived<TDerived>(this object baseClass) where TDerived : class, new()
        {
            TDerived newObj = new TDerived();
            baseClass.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).
                ForEach(pi =>
                {
                    var val = pi.GetValue(baseClass);
                    pi.SetValue(newObj, val);
                });
            return newObj;
        }

		public static string GetPropertyValuesString(this object obj)
		{
			if (obj == null)
				return "null";

			// An object of type Point with X = 1 and Y = 2 gives "Point: X = 1;Y = 2", in the
			// order GetProperties returns them.
			var t = obj.GetType();
			var properties = t.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
			// Write-only properties and indexers show "<can't read>" instead of a value.
			return t.Name + ": " + string.Join(";", properties.Select(p => string.Format("{0} = {1}", p.Name, p.CanRead && p.GetIndexParameters().Length == 0 ? p.GetValue(obj) : "<can't read>")));
		}

	}
}
