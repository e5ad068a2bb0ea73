/*
 * Quad command for key 2 of a switch; the base check offers it only for switches with two or more
 * sections.
 */
using Prisarix.Acad;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE;

namespace Prisarix.ObjectLib.ESN.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class ConnectToSecondSwitchQuadCommand : BaseConnectToSwitchQuadCommand
{
    public ConnectToSecondSwitchQuadCommand(IMasterDeviceConnecting masterDeviceConnecting, IScaledSelectionService acadServicesScaledSelection)
        : base(masterDeviceConnecting, acadServicesScaledSelection)
    {
    }

    public override int KeyNumber => 2;

    public override string Name => "CW_CONNECT_TO_SECOND_SWITCH";
}
