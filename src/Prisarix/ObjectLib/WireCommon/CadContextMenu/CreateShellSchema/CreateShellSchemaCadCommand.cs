/*
 * A context-menu UI command that takes the current selection and, if its first object is a shell
 * distribution, generates that shell's schema with the generator flag set to true. The generation
 * call is wrapped in a delegate whose native function pointer is handed to the document service.
 * The service then runs it in the application context.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CadContextMenu.CreateShellSchema;

[CadCommand]
public sealed class CreateShellSchemaCadCommand : ICreateShellSchemaCadCommand
{
    private readonly ICwCadDocService _cwCadDocService;
    private readonly IShellSchemaGenerator _generator;
    private readonly ICadOpenService _openService;

    public CreateShellSchemaCadCommand(
        IShellSchemaGenerator generator,
        ICwCadDocService cwCadDocService,
        ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(generator);
        Guard.ThrowIf.Argument.IsNull(cwCadDocService);

        _generator = generator;
        _cwCadDocService = cwCadDocService;
        _openService = openService;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";
    public string Name => "CREATE_SHELL_SCHEMA";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.Ui;

    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects);

        // An empty selection or a non-shell first object yields null, and the command returns
        // without doing anything.
        var shell = objects.FirstOrDefault() as IScsShellDistr;

        if (shell == null)
        {
            return;
        }

        CommandDelegate func = CreateCommandDelegate(shell);

        // A function pointer does not root its delegate. GC.KeepAlive after the call keeps the
        // delegate reachable until the application-context call has returned.
        var funcPtr = Marshal.GetFunctionPointerForDelegate(func);
        _cwCadDocService.ExecuteInApplicationContext(funcPtr);

        //Без этой строки в Debug будет ошибка
        GC.KeepAlive(func);
    }

    /// <summary>
    /// The returned lambda captures the shell and the generator, so it needs no parameters when
    /// called back natively.
    /// </summary>
    private CommandDelegate CreateCommandDelegate(IScsShellDistr shell)
    {
        return () =>
        {
            _generator.GenerateShellSchema(shell, true);
            return;
        };
    }
}
