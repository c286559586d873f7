#pragma warning disable 1591

namespace TriMobile.Droid {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		public partial class Layout {
			public const int Tabbar = 2130968645;
			public const int Toolbar = 2130968646;
		}
	}
}
#pragma warning restore 1591
