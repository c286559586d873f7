/*
 * Sizes each service ListView in the view to the total measured height of its rows. Each row
 * reports its size, and its height is recorded per list in a shared static map. The list's
 * HeightRequest is set only after every item has a recorded height. A list with no items is
 * collapsed to zero height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace TriMobile.UserControls
{
    public partial class AssignmentView : ContentView
    {
        public AssignmentView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Static, so the map is shared by all AssignmentView instances, keyed first by list view
        /// and then by row element.
        /// </summary>
        private static readonly Dictionary<ListView, Dictionary<VisualElement, int>> _listViewHeightDictionary = new Dictionary<ListView, Dictionary<VisualElement, int>>();

        private void VisualElement_OnSizeChanged(object sender, EventArgs e)
        {
            var senderVisualEl = ((VisualElement)sender);
            // Assumes the sender's grandparent is the ListView; any other tree shape throws
            // InvalidCastException.
            var serviceListView = (ListView)senderVisualEl.Parent.Parent;

            // Measures against a 1000 by 1000 constraint and truncates the minimum height, margins
            // included, to an int.
            var height = (int)senderVisualEl.Measure(1000, 1000, MeasureFlags.IncludeMargins).Minimum.Height;

            if (!_listViewHeightDictionary.ContainsKey(serviceListView))
            {
                _listViewHeightDictionary[serviceListView] = new Dictionary<VisualElement, int>();
            }

            var isAlreadyPresent = _listViewHeightDictionary[serviceListView].TryGetValue(senderVisualEl, out var prevHeight);

            // An unchanged height for a known row changes no total, so the work stops here.
            if (isAlreadyPresent && prevHeight == height)
            {
                return;
            }

            _listViewHeightDictionary[serviceListView][senderVisualEl] = height;

            var totalListViewHeight = _listViewHeightDictionary[serviceListView].Values.Sum();

            if ((int)serviceListView.HeightRequest == totalListViewHeight)
            {
                return;
            }

            // Applies only when the number of recorded rows equals the item count. Example: with 3
            // items and 2 rows measured, the list waits for the third row's event.
            if (serviceListView.ItemsSource.Cast<object>().Count() == _listViewHeightDictionary[serviceListView].Count)
            {
                serviceListView.HeightRequest = totalListViewHeight;
                // Lays the list out again straight away at the new height, without waiting for the
                // next layout pass.
                serviceListView.Layout(new Rectangle(serviceListView.X, serviceListView.Y, serviceListView.Width, totalListViewHeight));
            }
        }

        private void ListView_OnSizeChanged(object sender, EventArgs e)
        {
            var serviceListView = (ListView)sender;

            // Rows of an empty or null source never report, so the height is zeroed here instead.
            if (serviceListView.ItemsSource == null || !serviceListView.ItemsSource.Cast<object>().Any())
            {
                serviceListView.HeightRequest = 0;
            }
        }
        private void PanGestureRecognizer_OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
        }
    }
}
