/*
 * Quad command for key 1 of a switch; with KeyNumber 1 it is offered for any switch with at least
 * one section.
 */
using Prisarix.Acad;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE;

namespace Prisarix.ObjectLib.ESN.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class ConnectToFirstSwitchQuadCommand : BaseConnectToSwitchQuadCommand
{
    public ConnectToFirstSwitchQuadCommand(IMasterDeviceConnecting masterDeviceConnecting, IScaledSelectionService acadServicesScaledSelection)
        : base(masterDeviceConnecting, acadServicesScaledSelection)
    {
    }

    public override int KeyNumber => 1;

    public override string Name => "CW_CONNECT_TO_FIRST_SWITCH";
}
