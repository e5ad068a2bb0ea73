/*
 * Adds the ASU pages to the application settings window. At initialization it registers itself
 * with the settings service, and each read of SettingsTabs builds new property grid pages. With no
 * current project the list is empty; otherwise it holds two pages in the general category, one
 * editing the project settings object and one editing the marking letter codes.
 */
using System.Collections.Generic;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Platform.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.ModuleBase;
using Prisarix.Settings;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Settings;

[Component]
public sealed class AsuSettingsTabs : CwComponent, ISettingsAddIn
{
    private readonly ISettingsService _settingsService;
    private readonly ICaeApplication _caeApplication;
    private readonly ASU.Core.ProjectModel.Settings.IAsuSettingService _projectSettings;

    public AsuSettingsTabs(ISettingsService settingsService, ICaeApplication caeApplication, ASU.Core.ProjectModel.Settings.IAsuSettingService projectSettings)
    {
        Guard.ThrowIf.Argument.IsNull(settingsService);
        Guard.ThrowIf.Argument.IsNull(caeApplication);
        Guard.ThrowIf.Argument.IsNull(projectSettings);
        _settingsService = settingsService;
        _caeApplication = caeApplication;
        _projectSettings = projectSettings;
    }

    public override void Initialize() => _settingsService.AddSettingsAddIn(this);

    public List<ISettingsControl> SettingsTabs
    {
        get
        {
            // With no open project there are no settings to edit, so no pages are offered.
            if (_caeApplication.CurProject == null)
            {
                return new List<ISettingsControl>();
            }
            var projectSettings = new PropertyGridControl { HelpVisible = true };
            projectSettings.SelectObject(_projectSettings.Settings.Project);
            var markingSettings = new PropertyGridControl { HelpVisible = true };
            markingSettings.SelectObject(_projectSettings.Settings.Marking.LetterCodes);
            string category = CaeProjectLocalizationDictionary.Общее.GetLocalizedString();
            var settingsControl = new SettingsControl(CaeProjectLocalizationDictionary.ПапкаСсылокНаПроект.GetLocalizedString(), category, projectSettings);
            var settingsControl1 = new SettingsControl(AsuAddinLocalizationDictionary.МногобуквенныеКоды.GetLocalizedString(), category, markingSettings);
            // Only the first page subscribes to CloseSettingsWindow, and closing it calls Save on
            // the project settings service.
            settingsControl.CloseSettingsWindow += (_, _) => _projectSettings.Save();
            return new List<ISettingsControl> { settingsControl, settingsControl1 };
        }
    }
}
