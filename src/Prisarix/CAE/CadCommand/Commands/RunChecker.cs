/*
 * A CAD command, allowed only on an open plan, that runs the project checks through the injected
 * checks runner.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.ChecksLib;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Команда для запуска замечаний.
/// </summary>
[CadCommand]
[InvokeOnlyOnOpenPlan]
public sealed class RunChecker : ICadCommand
{
    private readonly IProjectChecksRunner _checksRunner;

    public RunChecker(IProjectChecksRunner checksRunner) => _checksRunner = checksRunner;

    public string Group => "CWP_EL_TOOLBAR_CMDS";

    public string Name => "CW_CHECK";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNet;

    /// <summary>
    /// No result is read back, so reporting is left to the runner.
    /// </summary>
    public void Invoke() => _checksRunner.RunChecker();
}
