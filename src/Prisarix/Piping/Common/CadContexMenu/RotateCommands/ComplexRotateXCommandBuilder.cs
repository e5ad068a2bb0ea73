using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.CadContexMenu.RotateCommands;

/// <summary>
/// Построитель контекстно-менюшных команд <see cref="IComplexRotateXCadCommand"/>
/// </summary>
[CommandBuilderAttribute]
public sealed class ComplexRotateXCommandBuilder : ComplexRotateCommandBuilderBase
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public ComplexRotateXCommandBuilder(IComplexRotateXCadCommand cadCommand) : 
        base(cadCommand, PlatformLocalizationDictionary.Повернуть_вдоль_оси_X.GetLocalizedString())
    {
    } 
    
    /// <inheritdoc cref="INameable.Name"/>
    public override string Name => nameof(ComplexRotateXCommandBuilder);
}
