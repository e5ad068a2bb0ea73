/*
 * Code-behind for a dialog that shows a message and records which of its two buttons closed it.
 * Callers set the message, show the dialog, then read Result.
 */
using System.Windows;

namespace Prisarix.CAE.ChecksLib.Checks;

public partial class CheckMessageBox
{
  public CheckMessageBoxResults Result { get; set; }

  public CheckMessageBox()
  {
    InitializeComponent();
  }

  private void FixBtnClick(object sender, RoutedEventArgs e)
  {
    Result = CheckMessageBoxResults.Fix;
    Close();
  }

  private void ContinueBtnClick(object sender, RoutedEventArgs e)
  {
    Result = CheckMessageBoxResults.Continue;
    Close();
  }

  public void SetMessage(string message)
  {
    _message.Content = message;
  }
}
