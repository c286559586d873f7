/*
 * Code-behind for the settings view; it only loads its XAML.
 */
using Xamarin.Forms;

namespace TriMobile.UserControls
{
    public partial class SettingsView : ContentView
    {
        public SettingsView()
        {
            InitializeComponent();
        }
    }
}
