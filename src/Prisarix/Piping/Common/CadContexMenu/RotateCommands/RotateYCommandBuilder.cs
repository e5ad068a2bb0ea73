using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using System.Collections.Generic;
using Prisarix.Acad.CadContextMenu.Commands.RotateCommands;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.CadContexMenu.RotateCommands;

/// <summary>
/// Построитель контекстно-менюшных команд <see cref="IRotateYCadCommand"/>
/// </summary>
[CommandBuilderAttribute]
public sealed class RotateYCommandBuilder : RotateWithCustomAngleCommandBuilderBase<IRotateYCadCommand>
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public RotateYCommandBuilder(IRotateYCadCommand cadCommand) : 
        base(cadCommand, PlatformLocalizationDictionary.Повернуть_по_оси_Y.GetLocalizedString())
    {
    } 
    
    /// <inheritdoc cref="RotateCommandBuilderBase{TCadCommand}.SupportedTypes" />
    protected override List<WiseObjectType> SupportedTypes => 
        [WiseObjectType.Trace];

    /// <inheritdoc cref="INameable.Name"/>
    public override string Name => nameof(RotateYCommandBuilder);
}
