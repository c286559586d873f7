using System.Timers;
using TriMobile.ViewModels;
using Xamarin.Forms;

namespace TriMobile.UserControls
{
	public partial class MessageBoxView : ContentView
	{
		public MessageBoxView()
		{
			InitializeComponent();
		}

		private void Slider_OnValueChanged(object sender, ValueChangedEventArgs e)
		{
			var slider = (Slider)sender;

			// Crossing 0.99 counts as sliding all the way, which accepts once per gesture.
			if (e.NewValue > 0.99 && e.OldValue <= 0.99)
			{
				((MessageBoxViewModel)BindingContext).AcceptCommand.Execute(null);
			}

			if (slider.Value > 0)
			{
				// This one-shot timer springs any moved slider back to 0 after 150 ms, on the UI thread.
				var tmr = new Timer(150)
				{
					Enabled = true,
					AutoReset = false
				};
				tmr.Elapsed += (s, e2) =>
				{
					tmr.Dispose();
					Device.BeginInvokeOnMainThread(() => slider.Value = 0);
				};
			}
		}
	}
}
