using Prisarix.Scaffolding;
using Prisarix.CAE.AiBridge.Contract;
using System;
using System.Collections.Immutable;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>
///   Hands a call the AI of the extension sends over to the matching tool of the build
///   and turns its outcome into the one BridgeResponse the extension gets.
/// </summary>
public class BridgeRequestHandler : IBridgeHandler
{
  private readonly IBridgeProduct _product;
  private readonly IAiAccessStore _access;
  private readonly IMainWindowState _mainWindow;
  private readonly IBridgeLogs _logs;

  /// <summary>The clock the deadline of a call is checked against.</summary>
  private readonly Func<DateTimeOffset> _now;

  /// <summary>Whether a call runs at the moment, so the next one answers bridge_busy at once.</summary>
  private bool _running;

  public BridgeRequestHandler(
    IBridgeProduct product, IAiAccessStore access, IMainWindowState mainWindow, IBridgeLogs logs, Func<DateTimeOffset> now)
  {
    Guard.ThrowIf.Argument.IsNull(product, nameof(product));
    Guard.ThrowIf.Argument.IsNull(access, nameof(access));
    Guard.ThrowIf.Argument.IsNull(mainWindow, nameof(mainWindow));
    Guard.ThrowIf.Argument.IsNull(logs, nameof(logs));
    Guard.ThrowIf.Argument.IsNull(now, nameof(now));

    _product = product;
    _access = access;
    _mainWindow = mainWindow;
    _logs = logs;
    _now = now;
  }

  /// <summary>Initializes the handler over the system clock.</summary>
  protected BridgeRequestHandler(IBridgeProduct product, IAiAccessStore access, IMainWindowState mainWindow, IBridgeLogs logs)
    : this(product, access, mainWindow, logs, () => DateTimeOffset.UtcNow)
  {
    Guard.ThrowIf.Argument.IsNull(product, nameof(product));
    Guard.ThrowIf.Argument.IsNull(access, nameof(access));
    Guard.ThrowIf.Argument.IsNull(mainWindow, nameof(mainWindow));
    Guard.ThrowIf.Argument.IsNull(logs, nameof(logs));
  }

  public BridgeResponse Handle(BridgeRequest request, ICallConfirmation confirmation)
  {
    Guard.ThrowIf.Argument.IsNull(request, nameof(request));
    Guard.ThrowIf.Argument.IsNull(confirmation, nameof(confirmation));

    try
    {
      // Any exception from the checks or the journal becomes an internal failure answer, so Handle
      // never throws.
      return Answer(request, confirmation);
    }
    catch (Exception ex)
    {
      return Internal(request, ex);
    }
  }

  /// <summary>The contract check, the deadline, the busy state, the access mode and the run of one call.</summary>
  private BridgeResponse Answer(BridgeRequest request, ICallConfirmation confirmation)
  {
    BridgeProduct product = _product.Product;

    // Checked first, so a mismatched extension is told to reinstall before any name of a tool is
    // trusted.
    if (request.Contract != product.Contract)
    {
      return Failure(request, "contract_mismatch",
        $"evviVel speaks contract {product.Contract}, the extension {request.Contract}: " +
        $"install the {product.Title} extension of this evviVel build");
    }

    // An unknown tool is reported as a contract mismatch too, since it means the extension belongs
    // to another build.
    if (request.Tool is null || _product.Tools.Find(request.Tool) is not { } tool)
    {
      return Failure(request, "contract_mismatch",
        $"This evviVel build has no tool '{request.Tool}': install the {product.Title} extension of this build");
    }

    /* A call waited past its deadline is no question anymore, and running it now answers nothing. */
    if (_now() > request.Deadline)
      return Failure(request, "deadline_passed", "The call waited past its deadline and was skipped");

    // The flag is plain, not locked, so it guards reentry on one thread, such as a call arriving
    // while a confirmation window runs.
    if (_running)
      return Failure(request, "bridge_busy", "evviVel runs another call of the bridge: repeat this one when it ends");

    /* A modal window is open, so the call cannot run now. */
    if (_mainWindow.IsEnabled is false)
      return Failure(request, "bridge_busy", "evviVel shows a modal window: close it and repeat the call");

    /* Read once, so the check, the confirmation window and the journal hold one mode. */
    AccessMode mode = tool.Kind.ModeIn(_access.Current);

    if (mode is AccessMode.Deny)
    {
      return Failure(request, "not_allowed",
        $"The designer does not allow the AI to {tool.Kind.Verb} in {product.Name} projects: " +
        "tell the user, who can allow it in evviVel, in the AI settings of the chat");
    }

    // Set only after every refusal above, so a refused call never leaves the handler busy.
    _running = true;

    try
    {
      using BridgeCall? call = tool.Open();

      if (call is null)
      {
        // A missing project is not journaled, since there is no folder to write into.
        return Failure(request, "no_project",
          $"No {product.Name} project is open in evviVel: open one and repeat the call");
      }

      // Confirmation is asked after the project opens, so the designer is only asked when the call
      // could run.
      BridgeResponse response = mode is AccessMode.Ask && confirmation.Confirm(request) is false
        ? Failure(request, "not_allowed", "The designer did not allow this call, so it was not run: " +
          "do not repeat it unless the user asks")
        : Run(request, call);

      // Refusals by the designer are journaled as well, next to runs that succeeded or failed.
      Journal(call.ProjectFolder, request, response);

      return response;
    }
    finally
    {
      // Cleared even when opening, confirming or journaling throws, so one failure does not leave
      // the bridge busy for good.
      _running = false;
    }
  }

  /// <summary>Runs the tool against the opened project.</summary>
  private BridgeResponse Run(BridgeRequest request, BridgeCall call)
  {
    try
    {
      return BridgeResponse.Success(IdOf(request), call.Run(request.Args));
    }
    catch (ToolFailure failure)
    {
      /* The tool's own failure goes out with its hints. */
      return BridgeResponse.Failure(IdOf(request), new BridgeError(failure.Code, failure.Message, failure.Hints));
    }
    catch (Exception ex)
    {
      return Internal(request, ex);
    }
  }

  /// <summary>
  ///   Writes the call into the project journal, so a failed journal never fails a call that already finished.
  /// </summary>
  private void Journal(string projectFolder, BridgeRequest request, BridgeResponse response)
  {
    try
    {
      _logs.Journal.Write(projectFolder, request, response);
    }
    catch (Exception ex)
    {
      // The journal failure is logged but the response stays as it was.
      _logs.Error(ex);
    }
  }

  /// <summary>The internal failure of the processing, whose cause the error log keeps.</summary>
  private BridgeResponse Internal(BridgeRequest request, Exception exception)
  {
    /* The AI only sees the message, so the cause with its full text stays in the error log. */
    _logs.Error(exception);

    // The bare message, without stack, is what the AI is shown.
    return Failure(request, "internal", exception.Message);
  }

  /// <summary>Builds a failure answer with a code, a message and no hints.</summary>
  private static BridgeResponse Failure(BridgeRequest request, string code, string message)
  {
    return BridgeResponse.Failure(IdOf(request), new BridgeError(code, message, ImmutableArray<string>.Empty));
  }

  /// <summary>
  ///   The call id the answer echoes; required in the contract, but an AI that forgot it
  ///   must still get a failure the extension can parse instead of an internal error.
  /// </summary>
  private static string IdOf(BridgeRequest request) => request.Id ?? string.Empty;
}
