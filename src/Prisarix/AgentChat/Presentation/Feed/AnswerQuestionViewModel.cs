using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using Prisarix.AgentChat.Answers;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// A question of the feed (Designs/08): whether the conversation may continue, with two buttons saying which.
/// Once one has been chosen or the turn is cancelled, the outcome text takes the place of the buttons.
/// </summary>
internal abstract class AnswerQuestionViewModel : FeedItemViewModel
{
  /// <summary>
  /// Continuations run asynchronously so the awaiting asker does not resume inside the button click
  /// or cancellation callback.
  /// </summary>
  private readonly TaskCompletionSource<bool> _answer = new(TaskCreationOptions.RunContinuationsAsynchronously);
  private readonly RelayCommand _acceptCommand;
  private readonly RelayCommand _declineCommand;
  private readonly CancellationTokenRegistration _cancellation;

  private string? _outcome;

  private protected AnswerQuestionViewModel(string acceptedOutcome, string declinedOutcome, Action<Exception> onCommandFailed, CancellationToken cancellationToken)
  {
    ArgumentNullException.ThrowIfNull(acceptedOutcome, nameof(acceptedOutcome));
    ArgumentNullException.ThrowIfNull(declinedOutcome, nameof(declinedOutcome));
    ArgumentNullException.ThrowIfNull(onCommandFailed);

    _acceptCommand = new RelayCommand(() => Resolve(true, acceptedOutcome), () => IsWaiting, onCommandFailed);
    _declineCommand = new RelayCommand(() => Resolve(false, declinedOutcome), () => IsWaiting, onCommandFailed);

    // If the token is already cancelled, Register runs Cancel at once and the question starts
    // closed.
    _cancellation = cancellationToken.Register(Cancel);
  }

  /// <summary>What the asker awaits: true when the conversation may continue.</summary>
  public Task<bool> Answer => _answer.Task;

  /// <summary>Whether the buttons still show instead of the outcome text. Once answered, a question stays answered (Designs/08).</summary>
  public bool IsWaiting => _outcome is null;

  /// <summary>The outcome text that took the place of the buttons; null while the answer is pending.</summary>
  public string? Outcome => _outcome;

  /// <summary>The accepting button (Designs/08).</summary>
  public ICommand AcceptCommand => _acceptCommand;

  /// <summary>The declining button (Designs/08).</summary>
  public ICommand DeclineCommand => _declineCommand;

  protected override void FreeManagedResources()
  {
    // The registration goes first so a cancellation arriving during disposal cannot close the
    // question a second time.
    _cancellation.Dispose();

    // Disposing a question still waiting cancels the answer, so the asker is never left waiting
    // forever.
    Cancel();
  }

  /// <summary>A cancelled turn closes the question with the cancelled outcome (Designs/08) and unblocks the asker.</summary>
  private void Cancel()
  {
    if (Close(Strings.QuestionCancelled)) _answer.SetCanceled();
  }

  /// <summary>A chosen button closes the question and hands the answer to the asker (Designs/08).</summary>
  private void Resolve(bool answer, string outcome)
  {
    if (Close(outcome)) _answer.SetResult(answer);
  }

  /// <summary>Shows the outcome text instead of the buttons; a closed question never opens again (Designs/08).</summary>
  private bool Close(string outcome)
  {
    // Whichever of accept, decline or cancel arrives first wins; later ones return false and leave
    // the task alone.
    if (!IsWaiting) return false;

    _outcome = outcome;

    OnPropertyChanged(nameof(Outcome));
    OnPropertyChanged(nameof(IsWaiting));

    _acceptCommand.RaiseCanExecuteChanged();
    _declineCommand.RaiseCanExecuteChanged();

    return true;
  }
}
