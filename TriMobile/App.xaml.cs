using Xamarin.Forms;

namespace TriMobile
{
    public partial class App : Application
    {

        public App()
        {
            InitializeComponent();
            // The main page is created in the constructor, so it exists before OnStart runs.
            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
