/*
 * Registers the modal command PRINT_DBNAMES_EX, which is allowed outside a project. It calls the
 * same print service as PRINT_DBNAMES but passes true instead of false.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;
using Prisarix.CAE.Module;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand, InvokeOutsideProject]
public sealed class PrintDbNamesEx : ICadCommand
{
    private readonly IPrintDbNamesService _printDbNamesService;

    public PrintDbNamesEx(IPrintDbNamesService printDbNamesService)
    {
        _printDbNamesService = printDbNamesService;
    }

    public string Group => "CWP_TOOLBAR_CMDS";
    public string Name => "PRINT_DBNAMES_EX";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        _printDbNamesService.PrintDbNames(true);
    }
}
