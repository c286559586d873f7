/*
 * Main page code-behind: a settings button click scrolls that button to the centre of the scroll
 * view with animation.
 */
using System;
using TriMobile.ViewModels;
using Xamarin.Forms;

namespace TriMobile
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private void ButtonSettings_OnClicked(object sender, EventArgs e)
        {
            scrollView.ScrollToAsync(buttonSettings, ScrollToPosition.Center, true);
        }

        /// <summary>
        /// Skipped unless the binding context is a MainViewModel; fires on every pan update.
        /// </summary>
        private void PanGestureRecognizer_OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            (BindingContext as MainViewModel)?.RefreshCurrentPageIfCollectionIsEmpty();
        }
    }
}
