/*
 * Keeps the OPS project settings in memory and reads and writes them as two table files in the
 * project's folder. Loading first resets both groups to defaults. Each group is then replaced only
 * when its file loads, so a missing or unreadable file leaves that group at its defaults. The
 * class also serves as the cable length service registered in ElGroupCable during Initialize. Of
 * its length members, only the safety coefficient returns a setting. PrjPath must be set before
 * settings are loaded or saved.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ModuleBase;
using Prisarix.OPS.Localization;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Prisarix.OPS;

[Component]
public sealed class OpsProjectSettingsService : CwComponent, IOpsProjectSettingsService, IElCableAddLengthService {
    public override void Initialize() {
        ElGroupCable.CableInfoService = this;
    }

    public string PrjPath { get; set; }

    public void CreateProjectSettings() {
        ProjectSettingContainer.SetDefaultValues();
    }

    public void LoadProjectSettings() {
        // Resetting first means that a group whose file fails to load keeps fresh defaults, not
        // values from an earlier project.
        ProjectSettingContainer.SetDefaultValues();
        // Основные проектные настройки
        var commonProjectSettings = GetSettingsFromFile<OpsCommonProjectSettings>("opsProjectSettings.xml");
        if (commonProjectSettings != null) {
            ProjectSettingContainer.CommonProjectSettings = commonProjectSettings;
        }
        // Настройки буквенных характеристик
        var multiLetterSettings = GetSettingsFromFile<OpsMultiLetterSettings>("opsMultiLetterCodeSettings.xml");
        if (multiLetterSettings != null) {
            ProjectSettingContainer.MultiLetterSettings = multiLetterSettings;
        }
    }

    private T? GetSettingsFromFile<T>(string name) where T : class, new() {
        // PrjPath holds a file path; the settings files sit in its directory.
        var prjPath = Path.GetDirectoryName(PrjPath);
        var path = PathCombiner.Combine(prjPath, name);
        if (!File.Exists(path))
            return null;
        T settings;
        try {
            // Single needs exactly one record. An empty file or a file with several records throws
            // InvalidOperationException, which is treated like a missing file and not reported.
            settings = TableFile.Open<T>(path).Single();
        } catch (InvalidOperationException) {
            return null;
        } catch (Exception x) {
            // Any other read error is shown to the user, and the group keeps its defaults.
            CwPlatform.ResolveNotNull<IMessageBox>().Show(string.Format(OpsCoreLocalizationDictionary.НевозможноЗагрузитьСвойстваПроекта_0_.GetLocalizedString(), x.Message));
            return null;
        }
        return settings;
    }

    public void SaveProjectSettings() {
        // Основные проектные настройки
        SaveSettingsTemplate("opsProjectSettings.xml", ProjectSettingContainer.CommonProjectSettings);
        // Настройки буквенных характеристик
        SaveSettingsTemplate("opsMultiLetterCodeSettings.xml", ProjectSettingContainer.MultiLetterSettings);
    }

    private void SaveSettingsTemplate<T>(string name, T saveObject) where T : class {
        var prjPath = Path.GetDirectoryName(PrjPath);
        var path = PathCombiner.Combine(prjPath, name);
        try {
            // The object is written as a one-record table, which is the shape the loader's Single
            // expects. A write error is shown to the user and is not rethrown.
            TableFile.Save(new List<T> { saveObject }, path);
        } catch (Exception x) {
            CwPlatform.ResolveNotNull<IMessageBox>().Show(string.Format(OpsCoreLocalizationDictionary.НевозможноСохранитьСвойстваПроекта_0_.GetLocalizedString(), x.Message));
        }
    }

    public OpsProjectSettingsContainer ProjectSettingContainer {
        // Created on first read, so the getter never returns null, even after the setter is given
        // null.
        get => _projectSettingContainerInner ??= new OpsProjectSettingsContainer();
        set => _projectSettingContainerInner = value;
    }

    public bool IsProjectOpened { get; set; }

    double IElCableAddLengthService.GetAddLength(IAcadObject obj) {
        return 0;
    }

    double IElCableAddLengthService.GetDefaultAddLength(IAcadObject realTrace) {
        return 0;
    }

    double IElCableAddLengthService.GetCableSafeCoef() {
        // The safety coefficient is the project's AddWireLength setting; the other length members
        // return 0.
        return ProjectSettingContainer.CommonProjectSettings.AddWireLength;
    }

    double IElCableAddLengthService.GetCableSafeCoefToSpec() {
        return 0;
    }

    public double GetPowerCableRoundCoef(ElGroupNet groupNet) {
        return 0;
    }

    public double GetControlCableRoundCoef() {
        return 0;
    }

    private OpsProjectSettingsContainer? _projectSettingContainerInner;
}
