using System;
using System.Collections.Immutable;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Platform.Localization;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>
/// The window that shows the addresses of a relay that has just started.
/// </summary>
public sealed class RelayAddressViewModel
{
	private readonly Func<string, bool> _copy;

	/// <summary>
	/// Initializes a new instance of the <see cref="RelayAddressViewModel"/> class.
	/// </summary>
	/// <param name="state">The addresses.</param>
	/// <param name="stdioServer">The stdio form of the same server.</param>
	/// <param name="copy">What copies a text, <see langword="false"/> when it could not.</param>
	public RelayAddressViewModel(HttpRelayState state, string stdioServer, Func<string, bool> copy)
	{
		Guard.ThrowIf.Argument.IsNull(state, nameof(state));
		Guard.ThrowIf.Argument.IsNull(stdioServer, nameof(stdioServer));
		Guard.ThrowIf.Argument.IsNull(copy, nameof(copy));

		_copy = copy;
		Lines = ImmutableArray.Create(
			new RelayAddressLine(BridgeRelayLocalizationDictionary.АдресStreamableHttp.GetLocalizedString<BridgeRelayLocalizationDictionary>(), state.StreamableHttpUrl, Copy),
			new RelayAddressLine(BridgeRelayLocalizationDictionary.АдресSse.GetLocalizedString<BridgeRelayLocalizationDictionary>(), state.SseUrl, Copy),
			new RelayAddressLine(BridgeRelayLocalizationDictionary.КомандаДляStdio.GetLocalizedString<BridgeRelayLocalizationDictionary>(), stdioServer, Copy));
	}

	/// <summary>
	/// Gets the addresses.
	/// </summary>
	public ImmutableArray<RelayAddressLine> Lines { get; }

	private void Copy(RelayAddressLine line)
	{
		// When the clipboard refuses the text, every Copied flag stays as it was.
		if (!_copy(line.Text))
			return;
		// At most one line shows Copied at a time: the one just copied.
		foreach (var other in Lines)
			other.Copied = ReferenceEquals(other, line);
	}
}
