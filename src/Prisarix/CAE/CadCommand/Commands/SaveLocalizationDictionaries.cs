/*
 * A CAD command, runnable outside a project, that asks the localization tools to save values that
 * are not yet localized. LoadLocalizationDictionaries uses the same tools to load new localized
 * data.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Сохранение новых данных локализации.
/// </summary>
[CadCommand]
[InvokeOutsideProject]
public sealed class SaveLocalizationDictionaries : ICadCommand
{
    private readonly ILocalizationTools _localizationTools;

    public SaveLocalizationDictionaries(ILocalizationTools localizationTools)
    {
        Guard.ThrowIf.Argument.IsNull(localizationTools);
        _localizationTools = localizationTools;
    }

    public string Group => "CW_TOOLBAR_CMDS";

    public string Name => "CW_SAVE_NOTLOCALIZED_VALUES";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNet;

    public void Invoke() => _localizationTools.SaveNotLocalizedData();
}
