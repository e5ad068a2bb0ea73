/*
 * Shows a list of messages in a modal, resizable, read-only window whose lines are colored by
 * level and which opens scrolled to the bottom. The overloads for plain strings and for a single
 * message wrap their input as Trace-level entries and pass it to the main Show. That method trims
 * the list to the last _maxLines entries and measures the widest line with MeasureString to size
 * the document page. It then builds one run per line and shows the window through
 * ShowDialogOnOwner on the injected IDialogStack.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Guard;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using Grid = System.Windows.Controls.Grid;
using Rectangle = System.Windows.Shapes.Rectangle;
using Window = System.Windows.Window;
using WindowStartupLocation = System.Windows.WindowStartupLocation;

namespace Prisarix.Wpf {
  [Component]
  public sealed class ScrollableMessageBoxService : IScrollableMessageBox {
    #region Fields

    private readonly IDialogStack _dialogStack;
    private readonly FontFamily   _fontFamily = new FontFamily("Segoe UI");
    private readonly double       _fontSize   = 12d;
    private readonly FontStyle    _fontStyle  = FontStyles.Normal;
    private readonly FontWeight   _fontWeight = FontWeights.Normal;

    /// <summary>
    /// Upper bound on the lines shown; older entries beyond it are dropped.
    /// </summary>
    private readonly int _maxLines = 100_000;

    #endregion

    #region Constructors

    public ScrollableMessageBoxService(IDialogStack dialogStack) {
      ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
      _dialogStack = dialogStack;
    }

    #endregion

    #region Implementation of IScrollableMessageBox

    public void Show(IEnumerable<string> messages, string title)
      => Show(messages.Select(m => (MessageLevel.Trace, m)), title);

    public void Show(IEnumerable<(MessageLevel Level, string Message)> messages, string title) {
      List<(MessageLevel emphasis, string message)> messageList = messages.ToList();
      // With 100,005 messages, TakeLast keeps messages 6 to 100,005 and a warning line is put in
      // front, so 100,001 lines are shown.
      if (messageList.Count > _maxLines) {
        messageList = messageList.TakeLast(_maxLines)
                                 .ToList();
        messageList.Insert(0, (MessageLevel.Warning, $"[Only last {_maxLines} lines are shown]"));
      }

      // An empty input still produces one blank line, so the document is never empty.
      if (messageList.Count == 0)
        messageList.Add((MessageLevel.Trace, ""));

      Typeface typeface = new Typeface(_fontFamily, _fontStyle, _fontWeight, FontStretches.Normal);
      double maxWidth = 0.0;

      foreach ((_, string message) in messageList) {
        // Each line is measured with the same typeface and size the document uses, so the largest
        // value tracks the widest rendered line.
        double messageWidth = MeasureString(message, typeface, _fontSize, 1.0);
        if (messageWidth > maxWidth)
          maxWidth = messageWidth;
      }

      Window          window      = null;
      RichTextBox     richTextBox = null;
      Grid grid = new Grid();
      grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
      grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

      // PageWidth is the widest line plus 50, for example 450 for a 400-wide line, so lines do not
      // wrap and the horizontal scroll bar takes any overflow.
      FlowDocument doc = new FlowDocument() {
        PageWidth      = maxWidth + 50,
        PagePadding    = new Thickness(5),
        FontFamily     = _fontFamily,
        FontSize       = _fontSize,
      };

      Paragraph paragraph = new Paragraph();
      foreach ((MessageLevel emphasis, string s) in messageList) {
        Run run = new Run(s + Environment.NewLine);

        // Warning lines are dark orange, Error lines red, and every other level, Trace included,
        // black.
        switch (emphasis) {
          case MessageLevel.Warning: {
            run.Foreground = Brushes.DarkOrange;
            break;
          }

          case MessageLevel.Error: {
            run.Foreground = Brushes.Red;
            break;
          }

          default: {
            run.Foreground = Brushes.Black;
            break;
          }
        }

        paragraph.Inlines.Add(run);
      }

      doc.Blocks.Add(paragraph);

      // SizeToContent fits the window to the grid, with a minimum of 300 by 200 and a maximum of
      // the work area less 100 on each axis.
      window = new Window() {
        Title                 = title,
        WindowStartupLocation = WindowStartupLocation.CenterScreen,
        MinWidth              = 300,
        MinHeight             = 200,
        MaxWidth              = SystemParameters.WorkArea.Width - 100,
        MaxHeight             = SystemParameters.WorkArea.Height - 100,
        ResizeMode            = ResizeMode.CanResize,
        SizeToContent         = SizeToContent.WidthAndHeight
      };

      richTextBox = new RichTextBox() {
        Document                      = doc,
        IsReadOnly                    = true,
        VerticalScrollBarVisibility   = ScrollBarVisibility.Auto,
        HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
        BorderThickness               = new Thickness(0.0)
      };

      // ScrollToEnd is posted at ContextIdle priority so it runs after pending layout work,
      // leaving the newest lines in view.
      window.Loaded += async (s, e) => {
        await window.Dispatcher.BeginInvoke(
          () => {
            richTextBox.ScrollToEnd();
          }, DispatcherPriority.ContextIdle);
      };


      // IsDefault and IsCancel let both Enter and Esc press the button, and its Click handler
      // closes the window.
      Button button = new Button() {
        Content             = "OK",
        Width               = 100,
        Height              = 30,
        Margin              = new Thickness(8.0),
        HorizontalAlignment = HorizontalAlignment.Center,
        IsDefault           = true,
        IsCancel            = true
      };

      button.Click += (s, e) => {
        window.Close();
      };

      // Row 0 takes all remaining height for the text, and row 1 is sized to fit the button.
      Grid.SetRow(richTextBox, 0);
      Grid.SetRow(button, 1);

      grid.Children.Add(richTextBox);
      grid.Children.Add(button);

      window.Content = grid;
      window.ShowDialogOnOwner(_dialogStack);
    }

    public void Show(string message, string title)
      => Show(new[] { (MessageLevel.Trace, message) }, title);

    #endregion

    #region Methods

    /// <summary>
    /// Returns 0 for null or empty text. Otherwise the measured width includes trailing spaces,
    /// which lines may carry.
    /// </summary>
    private double MeasureString(string text, Typeface typeface, double fontSize, double pixelsPerDip) {
      if (string.IsNullOrEmpty(text))
        return 0.0;

      FormattedText formattedText =
        new FormattedText(
          text,
          System.Globalization.CultureInfo.CurrentCulture,
          FlowDirection.LeftToRight,
          typeface,
          fontSize,
          Brushes.Black,
          pixelsPerDip
        );

      return formattedText.WidthIncludingTrailingWhitespace;
    }

    #endregion
  }
}
