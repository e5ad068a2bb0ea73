/*
 * Menu builder for the lock command. Its IsSingleGripMode value of true mirrors
 * LockComplexCadCommand, so the shared checker offers the entry only when the selection holds
 * complexes and none is in single-grip mode.
 */
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;

[CommandBuilder]
public sealed class LockComplexCommandBuilder : ComplexCommandBuilderBase
{
    public LockComplexCommandBuilder(ILockComplexCadCommand cadCommand)
        : base(cadCommand, CadToolwareLocalizationDictionary.ЗакрепитьОбъектыКомплекса.GetLocalizedString()) { }

    #region Overrides of ComplexCommandBuilderBase

    public override string Name => nameof(LockComplexCommandBuilder);
    protected override bool IsSingleGripMode => true;

    #endregion
}
