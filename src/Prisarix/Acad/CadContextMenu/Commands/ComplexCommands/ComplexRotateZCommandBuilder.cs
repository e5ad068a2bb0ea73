/*
 * Menu builder for the Z-axis rotation command, with its label from the platform dictionary; the
 * base builder decides when the entry is offered.
 */
using Prisarix.Platform.Localization;
namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;

[CommandBuilder]
public sealed class ComplexRotateZCommandBuilder : ComplexRotateCommandBuilderBase
{
    public ComplexRotateZCommandBuilder(
        IComplexRotateZCadCommand cadCommand)
        : base(cadCommand, PlatformLocalizationDictionary.Повернуть_Вокруг_Оси_Z.GetLocalizedString()) { }

    public override string Name => nameof(ComplexRotateZCommandBuilder);
}
