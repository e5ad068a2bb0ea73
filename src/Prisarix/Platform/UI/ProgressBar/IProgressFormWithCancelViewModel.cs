/*
 * Progress-form contract with settable header text, a read-only IsDone flag, and pause and cancel
 * calls.
 */
namespace Prisarix.Platform.UI.ProgressBar;

public interface IProgressFormWithCancelViewModel
{
  string ProgressHeaderText { get; set; }

  bool IsDone { get; }

  void Pause();

  void Cancel();
}
