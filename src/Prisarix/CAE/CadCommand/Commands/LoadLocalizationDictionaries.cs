/*
 * A CAD command, runnable outside a project, that asks the localization tools to load new
 * localized data. SaveLocalizationDictionaries uses the same tools to save values that are not yet
 * localized.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Загрузка новых данных локализации.
/// </summary>
[CadCommand]
[InvokeOutsideProject]
public sealed class LoadLocalizationDictionaries : ICadCommand
{
    private readonly ILocalizationTools _localizationTools;

    public LoadLocalizationDictionaries(ILocalizationTools localizationTools)
    {
        Guard.ThrowIf.Argument.IsNull(localizationTools);
        _localizationTools = localizationTools;
    }

    public string Group => "CW_TOOLBAR_CMDS";

    public string Name => "CW_LOAD_LOCALIZED_VALUES";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNet;

    public void Invoke() => _localizationTools.LoadNewLocalizedData();
}
