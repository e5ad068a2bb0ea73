/*
 * Supplies the OPS tabs of the system settings dialog: Initialize registers the component with the
 * settings service, which can then read SettingsTabs. Each read of that property builds fresh
 * controls bound to the injected services and wires close handlers that persist changes when the
 * settings window closes. Tabs for project parameters appear only while a project is open, because
 * they need the project settings service and the project path.
 */
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Model.TableService;
using Prisarix.CAE.Module;
using Prisarix.CAE.SettingsAddIns;
using Prisarix.Common.Guard;
using Prisarix.ModuleBase;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.SensorInstaller;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.SCS.Reports.SchemaReport;
using Prisarix.Settings;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Prisarix.OPS.AddIn;

/// <summary>
/// Сервис вкладок диалогового окна Системные настройки.
/// </summary>
[Component]
public sealed class OpsTabService : CwComponent, ISettingsAddIn
{
    /// <summary>
    /// Backs the table editor tab and is saved, after the service settings, when the sensor install
    /// settings tab's window closes.
    /// </summary>
    private readonly IOpsTableService _opsTableService;
    private readonly IOpsAppSettingService _opsAppSettingService;
    private readonly ICaeServiceSettingsManager _caeServiceSettingsManager;
    private readonly IOpsProjectSettingsService _opsProjectSettingsService;
    private readonly IOpsSchemaConfigSettings _opsSchemaConfigSettings;
    private readonly IMarkerManager _markerManager;
    private readonly ICaeMarkableService _caeMarkableService;

    private readonly ISettingsService _settingsService;

    /// <summary>
    /// .ctor
    /// </summary>
    public OpsTabService(
        IOpsTableService opsTableService, IOpsAppSettingService opsAppSettingService, ICaeServiceSettingsManager caeServiceSettingsManager,
        IOpsProjectSettingsService opsProjectSettingsService, IOpsSchemaConfigSettings opsSchemaConfigSettings,
        IMarkerManager markerManager, ICaeMarkableService caeMarkableService,

        ISettingsService settingsService)
    {
        _opsTableService = opsTableService;
        _opsAppSettingService = opsAppSettingService;
        _caeServiceSettingsManager = caeServiceSettingsManager;
        _opsProjectSettingsService = opsProjectSettingsService;
        _opsSchemaConfigSettings = opsSchemaConfigSettings;
        _markerManager = markerManager;
        _caeMarkableService = caeMarkableService;

        _settingsService = settingsService;
    }

    #region CwComponent

    public override void Initialize()
    {
        // Adds this component to the settings service so its SettingsTabs can be requested for the
        // system settings dialog.
        _settingsService.AddSettingsAddIn(this);
    }

    #endregion

    #region ISettingsAddIn

    public List<ISettingsControl> SettingsTabs
    {
        get
        {
            // A new list and new controls are created on every get, so handlers attached below
            // belong only to this set of controls.
            var settingsControls = new List<ISettingsControl>();

            var opsUserSettings = new OpsSensorInstSettings();
            opsUserSettings.SetManager(_opsAppSettingService);
            var drawSettingsControl = new SettingsControl(
                OpsAddinLocalizationDictionary.НастройкаУГО.GetLocalizedString(),
                CaeProjectLocalizationDictionary.Настройки.GetLocalizedString(),
                opsUserSettings);
            // Subscribing here ties saving of the service settings manager and the table service
            // to this control's close event; the marking, table and schema tabs add no save
            // handler of their own.
            drawSettingsControl.CloseSettingsWindow += systemSettings_CloseSettingsWindow;
            settingsControls.Add(drawSettingsControl);

            var markPanel = new WcMarkPanel();
            markPanel.SetManager(_caeMarkableService);
            var markSettingsControl = new SettingsControl(
                OpsAddinLocalizationDictionary.Маркировки.GetLocalizedString(),
                CaeProjectLocalizationDictionary.Настройки.GetLocalizedString(),
                markPanel);
            settingsControls.Add(markSettingsControl);

            // IsProjectOpened is checked at the moment the list is built, so opening a project
            // later takes effect on the next read of SettingsTabs.
            if (_opsProjectSettingsService.IsProjectOpened)
            {
                var opsProjectSettingsControl = new OpsProjectSettingsControl();
                opsProjectSettingsControl.SetManager(_opsProjectSettingsService);
                var opsProjectSettingsControlWrapper = new SettingsControl(
                    CaeProjectLocalizationDictionary.ОбщиеНастройки.GetLocalizedString(),
                    CaeProjectLocalizationDictionary.ПараметрыПроекта.GetLocalizedString(),
                    opsProjectSettingsControl);
                settingsControls.Add(opsProjectSettingsControlWrapper);

                var markerManagerControl = new SettingsControl(
                    CadToolwareLocalizationDictionary.Маркировки.GetLocalizedString(),
                    CaeProjectLocalizationDictionary.ПараметрыПроекта.GetLocalizedString(),
                    new MarkersSettingsControl(_markerManager));
                // The local function reads PrjPath when the window closes, not when the tab is
                // built, and saves markers into the directory holding the project file; for a path
                // folder/name.prj it saves into folder.
                void close(object o, EventArgs e) =>
                    _markerManager.SaveAtDirectory(Path.GetDirectoryName(_opsProjectSettingsService.PrjPath));
                markerManagerControl.CloseSettingsWindow += close;
                settingsControls.Add(markerManagerControl);
            }

            // The table editor is added on every read regardless of project state and edits the
            // same table service that the close handler saves.
            var tableEditorControl = new TableEditorControl(_opsTableService);
            var tableSettingsControl = new SettingsControl(
                OpsAddinLocalizationDictionary.Таблицы.GetLocalizedString(),
                CaeProjectLocalizationDictionary.Настройки.GetLocalizedString(),
                tableEditorControl);
            settingsControls.Add(tableSettingsControl);

            var schemaSettingsControl = new CaeSchemaViewerControl();
            schemaSettingsControl.SetData(_opsSchemaConfigSettings, string.Empty);
            var schemaControl = new SettingsControl(
                OpsAddinLocalizationDictionary.КонфигурацииСтруктурнойСхемы.GetLocalizedString(),
                CaeProjectLocalizationDictionary.Настройки.GetLocalizedString(),
                schemaSettingsControl);
            settingsControls.Add(schemaControl);

            return settingsControls;
        }
    }

    #endregion

    #region Private functions

    /// <summary>
    /// Service settings are saved before the tables; both calls run on each close of the control
    /// this handler is attached to.
    /// </summary>
    private void systemSettings_CloseSettingsWindow(object sender, EventArgs e)
    {
        _caeServiceSettingsManager.SaveSettings();
        _opsTableService.Save();
    }

    #endregion
}
