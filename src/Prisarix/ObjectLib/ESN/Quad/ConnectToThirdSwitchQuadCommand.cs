/*
 * Quad command for key 3 of a switch; the base check offers it only for switches with three or
 * more sections.
 */
using Prisarix.Acad;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE;

namespace Prisarix.ObjectLib.ESN.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class ConnectToThirdSwitchQuadCommand : BaseConnectToSwitchQuadCommand
{
    public ConnectToThirdSwitchQuadCommand(IMasterDeviceConnecting masterDeviceConnecting, IScaledSelectionService acadServicesScaledSelection)
        : base(masterDeviceConnecting, acadServicesScaledSelection)
    {
    }

    public override int KeyNumber => 3;

    public override string Name => "CW_CONNECT_TO_THIRD_SWITCH";
}
