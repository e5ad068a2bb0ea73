/*
 * Menu builder for the unlock command. Its IsSingleGripMode value of false mirrors
 * UnlockComplexCadCommand, so the shared checker offers the entry only when the selection holds
 * complexes and every one is in single-grip mode.
 */
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;

[CommandBuilder]
public sealed class UnlockComplexCommandBuilder : ComplexCommandBuilderBase
{
    public UnlockComplexCommandBuilder(IUnlockComplexCadCommand cadCommand)
        : base(cadCommand, CadToolwareLocalizationDictionary.ОткрепитьОбъектыКомплекса.GetLocalizedString()) { }

    #region Overrides of ComplexCommandBuilderBase

    public override string Name => nameof(UnlockComplexCommandBuilder);
    protected override bool IsSingleGripMode => false;

    #endregion
}
