/*
 * Lock command that turns single-grip mode on for each selected complex. Its true value must match
 * LockComplexCommandBuilder, so the entry appears only while no selected complex is locked.
 */
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectService;
namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;

[CadCommand.CadCommand]
public sealed class LockComplexCadCommand : ComplexCadCommandBase, ILockComplexCadCommand
{
    public LockComplexCadCommand(ICadOpenService openService) : base(openService) { }

    #region Overrides of ComplexCadCommandBase

    public override bool   IsSingleGripMode => true;
    public override string Group            => "CONTEXT_MENU_COMMANDS";
    public override string Name             => "LOCK_COMPLEX";

    #endregion
}
