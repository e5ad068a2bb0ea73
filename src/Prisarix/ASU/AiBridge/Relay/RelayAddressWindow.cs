using System.Collections.Immutable;
using System.Windows;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Platform.FormExtension;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Utils;

namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>
/// Shows the addresses of a freshly started relay.
/// </summary>
public sealed partial class RelayAddressWindow : Window
{
	/// <summary>
	/// Initializes a new instance of the <see cref="RelayAddressWindow"/> class.
	/// </summary>
	public RelayAddressWindow()
	{
		InitializeComponent();
	}
}

/// <summary>
/// Shows the addresses of the relay.
/// </summary>
[Component]
public sealed class RelayAddressWindowService : IRelayAddressWindow
{
	/// <summary>
	/// Initializes a new instance of the <see cref="RelayAddressWindowService"/> class.
	/// </summary>
	public RelayAddressWindowService(IDialogStack dialogs, IHttpRelaySetup setup)
	{
		Guard.ThrowIf.Argument.IsNull(dialogs, nameof(dialogs));
		Guard.ThrowIf.Argument.IsNull(setup, nameof(setup));
		_dialogs = dialogs;
		_setup = setup;
	}

	/// <inheritdoc/>
	public void Show(HttpRelayState state)
	{
		Guard.ThrowIf.Argument.IsNull(state, nameof(state));

		// The stdio line shows the installed relay path, not the per-version copy.
		new RelayAddressWindow { DataContext = new RelayAddressViewModel(state, _setup.Installed, Copy) }
			.ShowDialogOnOwner(_dialogs);
	}

	private static bool Copy(string text)
	{
		try
		{
			// Clipboard.SetText throws ExternalException when another process holds the clipboard.
			// That case is reported as false instead of crashing the dialog.
			Clipboard.SetText(text);
			return true;
		}
		catch (System.Runtime.InteropServices.ExternalException)
		{
			return false;
		}
	}

	private readonly IDialogStack _dialogs;
	private readonly IHttpRelaySetup _setup;
}
