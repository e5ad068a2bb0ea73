namespace Prisarix.CAE.AiBridge.Relay;

/// <summary>The Relay Exe is missing, so the Host did not start it.</summary>
public sealed class RelayNotInstalled : HttpRelayStart
{
  /// <summary>Initializes the outcome with the message it tells.</summary>
  /// <param name="message">The message telling the designer the AI is not set up with evviVel.</param>
  public RelayNotInstalled(string message)
  {
    Guard.ThrowIf.Argument.IsNull(message, nameof(message));

    // The message is shown as given, with no localization applied here.
    Message = message;
  }

  public override string Message { get; }
}
