using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.AiBridge.Localization;
using Prisarix.CAE.AiBridge.Relay;
using Prisarix.Guard;
using static Prisarix.Guard.ThrowIf;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.AiBridge.CadCommand;

/// <summary>
/// The command that switches the AI bridge of the product on and off, registered as
/// <c>BIM_AI_BRIDGE</c> on the command line.
/// </summary>
[CadCommand]
public sealed class ToggleAiBridge : ICadCommand
{
	private const string CommandName = "BIM_AI_BRIDGE";

	private readonly IExternalAccess _access;
	private readonly IRelayAddressWindow _addresses;
	private readonly IAcadArxService _arxService;

	public ToggleAiBridge(IExternalAccess access, IRelayAddressWindow addresses, IAcadArxService arxService)
	{
		Argument.IsNull(access);
		Argument.IsNull(addresses);
		Argument.IsNull(arxService);

		_access = access;
		_addresses = addresses;
		_arxService = arxService;
	}

	public string Group => "CWP_TOOLBAR_CMDS";

	public string Name => CommandName;

	public CadCommandTypeEnum Type => CadCommandTypeEnum.Command;

	public void Invoke()
	{
		// The same command switches the bridge off when it is on, so running it twice returns it
		// to its earlier state.
		if (_access.IsOn)
		{
			_access.TurnOff();
			Write(AiBridgeLocalizationDictionary.МостДляИИВыключен
				.GetLocalizedString<AiBridgeLocalizationDictionary>());
			return;
		}

		// Null here means switching on was refused.
		HttpRelayStart? started = _access.TurnOn();
		if (started is null)
		{
			// Access only comes back refused when another open evviVel holds the pipe.
			Write(AiBridgeLocalizationDictionary.МостДляИИУжеВключёнВДругомОкне
				.GetLocalizedString<AiBridgeLocalizationDictionary>());
			return;
		}

		Write(started.Message);

		// The address window opens only when switching on produced a new address.
		if (started.NewAddress is { } address)
		{
			_addresses.Show(address);
		}
	}

	/// <summary>
	/// The leading newline starts the message on its own line in the console.
	/// </summary>
	private void Write(string message) => _arxService.acadConsoleWrite($"\n{message}");
}
