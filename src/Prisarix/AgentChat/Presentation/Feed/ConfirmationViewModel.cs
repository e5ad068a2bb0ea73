using System;
using System.Threading;
using Prisarix.AgentChat.Answers;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// The question the conversation asks before a tool the model asked for acts (Designs/08): what the tool is called and
/// what arguments it was given.
/// </summary>
internal sealed class ConfirmationViewModel : AnswerQuestionViewModel
{
  internal ConfirmationViewModel(ToolConfirmation confirmation, Action<Exception> onCommandFailed, CancellationToken cancellationToken)
    : base(Strings.ConfirmAllowed, Strings.ConfirmDenied, onCommandFailed, cancellationToken)
  {
    ArgumentNullException.ThrowIfNull(confirmation);
    ArgumentNullException.ThrowIfNull(onCommandFailed);

    // An empty title falls back to the tool's name.
    ToolName = confirmation.Tool.Title.Length > 0 ? confirmation.Tool.Title : confirmation.Tool.Name;

    Arguments = confirmation.Arguments;
  }

  /// <summary>The name of the tool the model asked for; the title of it, when the catalogue gave one.</summary>
  public string ToolName { get; }

  /// <summary>The arguments the model gave the tool, shown as they were written.</summary>
  public string Arguments { get; }
}
