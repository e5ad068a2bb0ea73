using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using System.Collections.Generic;
using Prisarix.Acad.CadContextMenu.Commands.RotateCommands;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.CadContexMenu.RotateCommands;

/// <summary>
/// Построитель контекстно-менюшных команд <see cref="IMirrorYCadCommand"/>
/// </summary>
[CommandBuilderAttribute]
public sealed class MirrorYCommandBuilder : RotateCommandBuilderBase<IMirrorYCadCommand>
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public MirrorYCommandBuilder(IMirrorYCadCommand cadCommand) : 
        base(cadCommand, PlatformLocalizationDictionary.OY.GetLocalizedString())
    {
    } 
    
    /// <inheritdoc cref="RotateCommandBuilderBase{TCadCommand}.SupportedTypes" />
    protected override List<WiseObjectType> SupportedTypes => 
        [WiseObjectType.TwinStandPipe, WiseObjectType.Trace];

    /// <inheritdoc cref="INameable.Name"/>
    public override string Name => nameof(MirrorYCommandBuilder);
}
