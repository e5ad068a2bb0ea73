namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>
/// The relay is not installed: <see cref="Message"/> says how to get it by oneself.
/// </summary>
public sealed class RelayNotInstalled : HttpRelayStart
{
	/// <summary>
	/// Initializes a new instance of the <see cref="RelayNotInstalled"/> class.
	/// </summary>
	public RelayNotInstalled(string message)
	{
		// Message is shown to the user as is.
		Guard.ThrowIf.Argument.IsNull(message, nameof(message));
		Message = message;
	}

	/// <inheritdoc/>
	public override string Message { get; }
}
