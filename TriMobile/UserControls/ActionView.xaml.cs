/*
 * Content view whose code only loads its XAML layout.
 */
using TriMobile.Common;
using Xamarin.Forms;

namespace TriMobile.UserControls
{
    public partial class ActionView : ContentView
    {
        public ActionView()
        {
            InitializeComponent();
        }
    }
}
