/*
 * A CAD command that starts graph repair by calling the injected net repairer. The repairer does
 * the loading, repairing and reporting itself.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Починка графа.
/// </summary>
[CadCommand]
public sealed class NetRepairCommand : ICadCommand
{
    private readonly INetRepairer _netRepairer;

    public NetRepairCommand(INetRepairer netRepairer)
    {
        _netRepairer = netRepairer;
        Guard.ThrowIf.Argument.IsNull(netRepairer);
    }

    public string Group => "CWP_EL_TOOLBAR_CMDS";

    /// <summary>
    /// The name comes from the shared CommandNames constants rather than a literal.
    /// </summary>
    public string Name => CommandNames.NetRepairCommand;

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNet;

    public void Invoke() => _netRepairer.RepairNet();
}
