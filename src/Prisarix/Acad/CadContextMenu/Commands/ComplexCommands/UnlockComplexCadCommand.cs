/*
 * Unlock command that turns single-grip mode off for each selected complex. Its false value must
 * match UnlockComplexCommandBuilder, so the entry appears only while every selected complex is
 * locked.
 */
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectService;
namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;

[CadCommand.CadCommand]
public sealed class UnlockComplexCadCommand : ComplexCadCommandBase, IUnlockComplexCadCommand
{
    public UnlockComplexCadCommand(ICadOpenService openService) : base(openService) { }

    #region Overrides of ComplexCadCommandBase

    public override bool IsSingleGripMode => false;

    public override string Group => "CONTEXT_MENU_COMMANDS";
    public override string Name => "UNLOCK_COMPLEX";

    #endregion
}
