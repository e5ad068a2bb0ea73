/*
 * Lets the black box act as a signal target by delegating to the cabinet wiring. Taking signals
 * calls the wiring's Disconnect, and previewing calls PreviewDisconnect instead. Both wrap the
 * wiring's result as a returned signal transfer.
 */
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

internal sealed class BlackBoxSignalTarget : ISignalTarget
{
	private readonly CabinetWiring _wiring;

	/// <summary>
	/// The wiring must not be null, and every take or preview goes through it.
	/// </summary>
	public BlackBoxSignalTarget(CabinetWiring wiring)
	{
		Guard.ThrowIf.Argument.IsNull(wiring, nameof(wiring));
		_wiring = wiring;
	}

	public string Title => BlackBoxName.Text;

	public SignalTransfer Take(ImmutableArray<DeviceConnection> signals)
		=> SignalTransfer.Returned(_wiring.Disconnect(signals));

	public SignalTransfer Preview(ImmutableArray<DeviceConnection> signals)
		=> SignalTransfer.Returned(_wiring.PreviewDisconnect(signals));
}
