/*
 * A context-menu UI command that reads the current selection and, when the first object is a shell
 * distribution, generates that shell's schema with the generator flag set to false. Generation
 * does not run directly here. It is wrapped in a delegate, turned into a native function pointer
 * and passed to the document service to run in the application context.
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
public sealed class CreateShellSchemaBackViewCadCommand : ICreateShellSchemaBackViewCadCommand
{
    private readonly ICwCadDocService _cwCadDocService;
    private readonly IShellSchemaGenerator _generator;
    private readonly ICadOpenService _openService;

    public CreateShellSchemaBackViewCadCommand(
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
    public string Name => "CREATE_SHELL_SCHEMA_BACK_VIEW";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.Ui;

    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects);

        // Only the first selected object is examined. An empty selection, or a first object of
        // another type, makes the command do nothing.
        var shell = objects.FirstOrDefault() as IScsShellDistr;

        if (shell == null)
        {
            return;
        }

        CommandDelegate func = CreateCommandDelegate(shell);

        // The native pointer does not keep the managed delegate alive. The GC.KeepAlive call below
        // keeps the delegate reachable until after ExecuteInApplicationContext returns.
        var funcPtr = Marshal.GetFunctionPointerForDelegate(func);
        _cwCadDocService.ExecuteInApplicationContext(funcPtr);

        //Без этой строки в Debug будет ошибка
        GC.KeepAlive(func);
    }

    /// <summary>
    /// The lambda captures both the shell and the generator, so the native callback needs no other
    /// arguments.
    /// </summary>
    private CommandDelegate CreateCommandDelegate(IScsShellDistr shell)
    {
        return () =>
        {
            _generator.GenerateShellSchema(shell, false);
            return;
        };
    }
}
