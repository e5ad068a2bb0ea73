/*
 * Shows an update message in a popup at the bottom-right corner of the desktop work area and
 * closes the window on the popup's close button, a right click, or 30 seconds after the popup is
 * sized, when its SizeChanged handler places it and starts the timer.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection.Emit;
using System.Timers;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Timer = System.Timers.Timer;

namespace Prisarix.Wpf
{
	internal partial class AutoUpdateWindow
	{
        private Timer _timer;

        private Popup Popup => _popup ?? throw new NullReferenceException();

		public AutoUpdateWindow()
		{
			InitializeComponent();
            ((UpdateControl)Popup.Child).CloseButtonClicked += (sender, args) => { Close(); };
		}

        public void InitAutoUpdateWindow(string updateMessage, string site)
        {
            ((UpdateControl)Popup.Child).Message = updateMessage;
            ((UpdateControl)Popup.Child).UpdateSite = site;
        }

        private void AutoUpdateWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Example: a work area height of 1040 and an ActualHeight of 300 give Top 1340, which
            // is below the work area.
            Top = SystemParameters.WorkArea.Height + ActualHeight;
        }

        private void _popup_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right)
            {
                e.Handled = true;
                Close();
            }
        }

	    private void _popup_SizeChanged(object sender, SizeChangedEventArgs e)
	    {
	        double workingAreaSizeX = SystemParameters.WorkArea.Width;
	        double workingAreaSizeY = SystemParameters.WorkArea.Height;

            Popup.PlacementRectangle = SystemParameters.WorkArea;
	        Popup.Placement = PlacementMode.Absolute;
            // Absolute offsets are screen coordinates: a 1920 x 1040 work area and a 400 x 150
            // child give 1520 and 890, so the child meets the bottom-right corner.
            Popup.HorizontalOffset = workingAreaSizeX - ((FrameworkElement)Popup.Child).ActualWidth;
            Popup.VerticalOffset = workingAreaSizeY - ((FrameworkElement)Popup.Child).ActualHeight;
            var closeDeleg = new Action(Close);
            var dispatcher = Dispatcher;
            Guard.ThrowIf.Variable.IsNull(dispatcher, nameof(dispatcher));
            _timer = new Timer(30000);
            // Elapsed runs on a thread-pool thread, so Close goes through the window's dispatcher.
            _timer.Elapsed += (timer, timerEventArgs) => dispatcher.Invoke(closeDeleg);
            _timer.Start();

            Popup.Visibility = Visibility.Visible;
	    }

	    private void Window_Closed(object sender, EventArgs e)
	    {
            // The timer is null when the popup was never sized.
            _timer?.Stop();
            _timer?.Dispose();
	    }
	}
}
