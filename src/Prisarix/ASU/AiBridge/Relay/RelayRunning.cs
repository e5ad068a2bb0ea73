using Prisarix.ASU.Bridge.Contract;
using Prisarix.Platform.Localization;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>
/// The relay is running at <see cref="State"/>.
/// </summary>
public sealed class RelayRunning : HttpRelayStart
{
	private readonly bool _addressIsNew;

	/// <summary>
	/// Initializes a new instance of the <see cref="RelayRunning"/> class.
	/// </summary>
	/// <param name="state">The addresses of the relay that is running.</param>
	/// <param name="addressIsNew">Whether its address is one that was not there before.</param>
	public RelayRunning(HttpRelayState state, bool addressIsNew)
	{
		Guard.ThrowIf.Argument.IsNull(state, nameof(state));
		State = state;
		// addressIsNew decides whether NewAddress reports the state or null.
		_addressIsNew = addressIsNew;
	}

	/// <summary>
	/// Gets the addresses of the relay that is running.
	/// </summary>
	public HttpRelayState State { get; }

	/// <inheritdoc/>
	public override string Message =>
		string.Format(BridgeRelayLocalizationDictionary.МостДляИИВключёнПоАдресу_0.GetLocalizedString<BridgeRelayLocalizationDictionary>(), State.StreamableHttpUrl);

	/// <inheritdoc/>
	public override HttpRelayState? NewAddress => _addressIsNew ? State : null;
}
