using Prisarix.Platform.Localization;

namespace Prisarix.CAE.AiBridge.Relay;

/// <summary>The Relay did not open its address; the error log tells why.</summary>
public sealed class RelayNotStarted : HttpRelayStart
{
  /// <summary>Initializes the outcome with the error log it points to.</summary>
  /// <param name="errorLog">The full path of the Host's error log.</param>
  public RelayNotStarted(string errorLog)
  {
    Guard.ThrowIf.Argument.IsNull(errorLog, nameof(errorLog));

    ErrorLog = errorLog;
  }

  /// <summary>The full path of the Host's error log.</summary>
  public string ErrorLog { get; }

  /// <summary>
  /// Formatted on every read, so it follows the current language of the localization manager.
  /// </summary>
  public override string Message =>
    string.Format(
      LocalizationManagerExtension.GetLocalizedString<BridgeRelayLocalizationDictionary>(
        BridgeRelayLocalizationDictionary.АдресДляИИНеОткрылся_0),
      ErrorLog);
}
