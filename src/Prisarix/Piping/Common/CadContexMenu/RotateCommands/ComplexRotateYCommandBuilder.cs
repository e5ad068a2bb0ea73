using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.CadContexMenu.RotateCommands;

/// <summary>
/// Построитель контекстно-менюшных команд <see cref="IComplexRotateYCadCommand"/>
/// </summary>
[CommandBuilderAttribute]
public sealed class ComplexRotateYCommandBuilder : ComplexRotateCommandBuilderBase
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public ComplexRotateYCommandBuilder(IComplexRotateYCadCommand cadCommand) : 
        base(cadCommand, PlatformLocalizationDictionary.Повернуть_вдоль_оси_Y.GetLocalizedString())
    {
    } 
    
    /// <inheritdoc cref="INameable.Name"/>
    public override string Name => nameof(ComplexRotateYCommandBuilder);
}
