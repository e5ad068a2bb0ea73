using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.AiBridge.Relay;

/// <summary>The Host was already running the Relay.</summary>
public sealed class RelayRunning : HttpRelayStart
{
  /// <summary>
  /// Set once, so NewAddress gives the same answer on every read.
  /// </summary>
  private readonly bool _addressIsNew;

  /// <summary>Initializes the outcome with the address the Relay runs under.</summary>
  /// <param name="state">The address the Host already runs under.</param>
  /// <param name="addressIsNew">Whether the extension has not yet been told this address.</param>
  public RelayRunning(HttpRelayState state, bool addressIsNew)
  {
    Guard.ThrowIf.Argument.IsNull(state, nameof(state));

    State = state;
    _addressIsNew = addressIsNew;
  }

  /// <summary>The address the Host already runs under.</summary>
  public HttpRelayState State { get; }

  public override string Message =>
    string.Format(
      LocalizationManagerExtension.GetLocalizedString<BridgeRelayLocalizationDictionary>(
        BridgeRelayLocalizationDictionary.МостДляИИВключёнПоАдресу_0),
      State.StreamableHttpUrl);

  /// <summary>Gives the running address back only when it is new to the extension.</summary>
  public override HttpRelayState? NewAddress => _addressIsNew ? State : null;
}
