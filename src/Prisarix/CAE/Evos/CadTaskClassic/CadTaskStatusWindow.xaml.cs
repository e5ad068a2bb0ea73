/*
 * Code-behind for a progress window that shows a header. When the window is given a
 * CancellationTokenSource, it also shows a localized Cancel button that cancels that source.
 * Without a source the button is collapsed and the window height is set to 115. The mouse handler
 * lets a left-button press drag the window.
 */
using System.Windows;
using System.Windows.Input;
using System.Threading;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Evos.CadTaskClassic;

public sealed partial class CadTaskStatusWindow
{
    #region Fields

    private readonly CancellationTokenSource? _cancellationTokenSource;

    #endregion // Fields

    /// <summary>
    /// Passes a fixed header and no source, so this window never shows the Cancel button.
    /// </summary>
    public CadTaskStatusWindow() : this(null, "пустой конструктор для cw_at")
    {
    }

    public CadTaskStatusWindow(CancellationTokenSource? tokenSource, string header)
    {
        Guard.ThrowIf.Argument.IsNull(header);

        InitializeComponent();
        ProgressHeaderText.Text = header;
        _cancellationTokenSource = tokenSource;

        // No source means nothing to cancel, so the button and its extra height are dropped.
        if (_cancellationTokenSource == null)
        {
            CancelButton.Visibility = Visibility.Collapsed;
            Height = 115;
            return;
        }

        CancelButton.Content = PlatformLocalizationDictionary.Cancel.GetLocalizedString();
    }

    #region Handlers

    private void CancelOnClick(object sender, RoutedEventArgs e)
    {
        // Disabled first, so after one click the button cannot be pressed again.
        CancelButton.IsEnabled = false;
        _cancellationTokenSource?.Cancel();
    }

    private void CadTaskStatusWindow_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (e.ChangedButton == MouseButton.Left)
        {
            DragMove();
        }
    }

    #endregion // Handlers
}
