using System;
using System.Threading;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// The question the conversation asks once it has used the calls it was allowed (Designs/08): accepting it lets the
/// conversation continue. On its own rather than reusing <see cref="ConfirmationViewModel"/>, whose text answers to one particular tool.
/// </summary>
internal sealed class CallLimitViewModel : AnswerQuestionViewModel
{
  internal CallLimitViewModel(int callCount, Action<Exception> onCommandFailed, CancellationToken cancellationToken)
    : base(Strings.CallLimitContinued, Strings.CallLimitStopped, onCommandFailed, cancellationToken)
  {
    // The base already checks this; the check here only repeats it.
    ArgumentNullException.ThrowIfNull(onCommandFailed);

    // Formatted once; the count never changes afterward.
    Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.CallLimitText, callCount);
  }

  /// <summary>The sentence saying that the conversation needed that many calls.</summary>
  public string Text { get; }
}
