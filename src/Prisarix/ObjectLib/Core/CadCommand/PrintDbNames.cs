/*
 * Registers the modal command PRINT_DBNAMES, which can run outside a project and calls the print
 * service with false. PrintDbNamesEx is the same command but passes true.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;
using Prisarix.CAE.Module;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand, InvokeOutsideProject]
public sealed class PrintDbNames : ICadCommand
{
    private readonly IPrintDbNamesService _printDbNamesService;

    public PrintDbNames(IPrintDbNamesService printDbNamesService)
    {
        _printDbNamesService = printDbNamesService;
    }

    public string Group => "CWP_TOOLBAR_CMDS";
    public string Name => "PRINT_DBNAMES";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        _printDbNamesService.PrintDbNames(false);
    }
}
