/*
 * Dialog that reports the user's chosen trace move mode. Result starts as NotSpecified, and each
 * button sets its mode and closes the window, so closing it any other way leaves NotSpecified.
 */
using System.Windows;
using Prisarix.CAE.Module.ObjectHeightUpdateService.HeightUpdaters;

namespace Prisarix.CAE.GUI
{
    /// <summary>
    /// Окно выбора режима перемещения трассы
    /// </summary>
    public sealed partial class TraceMoveModeSelectionWindow : Window
    {
        /// <summary>
        /// Выбранный режим перемещения трассы
        /// </summary>
        public TraceMoveMode Result { get; private set; }

        public TraceMoveModeSelectionWindow()
        {
            InitializeComponent();
            Result = TraceMoveMode.NotSpecified;
        }

        private void OnMoveTraceButtonClick(object sender, RoutedEventArgs e)
        {
            Result = TraceMoveMode.OnlySelectedTrace;
            Close();
        }

        private void OnPullUpTraceButtonClick(object sender, RoutedEventArgs e)
        {
            Result = TraceMoveMode.PullUpConnectedTraces;
            Close();
        }
    }
}
