/*
 * A CAD command, available outside a project, that starts the automatic tests through the injected
 * auto-run test service and does nothing else.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Команда запуска автотестов.
/// </summary>
[CadCommand]
[InvokeOutsideProject]
public sealed class OnStartUpTests : ICadCommand
{
    private readonly IAutoRunTestService _autoRunTestService;

    public OnStartUpTests(IAutoRunTestService autoRunTestService) => _autoRunTestService = autoRunTestService;

    public string Group => "CW_TOOLBAR_CMDS";

    public string Name => "CW_AUTO_TEST";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNet;

    public void Invoke()
    {
        _autoRunTestService.StartUpTests();
    }
}
