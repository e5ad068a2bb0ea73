using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>
/// The relay did not start: <see cref="ErrorLog"/> says why.
/// </summary>
public sealed class RelayNotStarted : HttpRelayStart
{
	/// <summary>
	/// Initializes a new instance of the <see cref="RelayNotStarted"/> class.
	/// </summary>
	public RelayNotStarted(string errorLog)
	{
		Guard.ThrowIf.Argument.IsNull(errorLog, nameof(errorLog));
		ErrorLog = errorLog;
	}

	/// <summary>
	/// Gets the file with the reason why it did not start.
	/// </summary>
	public string ErrorLog { get; }

	/// <inheritdoc/>
	public override string Message =>
		string.Format(BridgeRelayLocalizationDictionary.АдресДляИИНеОткрылся_0.GetLocalizedString<BridgeRelayLocalizationDictionary>(), ErrorLog);
}
