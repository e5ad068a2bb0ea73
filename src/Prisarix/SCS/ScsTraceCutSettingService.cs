/*
 * Settings component for the trace-cut options kept in "TraceCut.config". Initialize registers it
 * as a settings add-in, and Activate registers the file with its serializer and adds a default
 * ScsTraceCutOptions record. Each read of SettingsTabs reloads the file, builds a fresh tab filled
 * with the current options, and saves the file when the settings window closes. TraceCutOptions
 * returns the first stored record, or a new default instance when there is none.
 */
using System.Collections.Generic;
using Prisarix.CAE.Localization;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [Component]
    public sealed class ScsTraceCutSettingService : CwComponent, IScsTraceCutSettingService, Prisarix.Settings.ISettingsAddIn
    {
        private readonly ISettingsService _settingsService;

        public ScsTraceCutSettingService(ISettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        public override void Initialize()
        {
            _settingsService.AddSettingsAddIn(this);
        }
        
        public override void Activate()
        {
            // The file must be registered here before SettingsTabs or TraceCutOptions use this
            // file name.
            SettingsManager.AddSettings<ScsTraceCutOptions, Studio.Serializer<ScsTraceCutOptions>>(TraceCutConfigFileName, null, null);
            SettingsManager.AddSettingRecord(TraceCutConfigFileName, new ScsTraceCutOptions());
        }
        
        public System.Collections.Generic.List<ISettingsControl> SettingsTabs
        {
            get
            {
                var settingsList = new System.Collections.Generic.List<ISettingsControl>();

                var control = new ScsTraceCutSettingsControl();
                // Reloading first makes the control show the values stored in the file.
                SettingsManager.LoadSetting(TraceCutConfigFileName);
                control.SetSettings(TraceCutOptions);
                var settingsControl = new SettingsControl(WireCommonLocalizationDictionary.TraceCutSettings.GetLocalizedString(), CaeProjectLocalizationDictionary.ElMainGroup.GetLocalizedString(), control);
                // Every access creates a new control and subscribes the save handler again.
                settingsControl.CloseSettingsWindow += TraceCutSettings_CloseSettingsWindow;
                settingsList.Add(settingsControl);

                return settingsList;
            }
        }

        public ScsTraceCutOptions TraceCutOptions
        {
            get
            {
                var settings = SettingsManager.GetSettingRecords<ScsTraceCutOptions>(TraceCutConfigFileName);
                // The fallback instance is not added to the settings records, so changes to it are
                // not saved.
                return settings.Count == 0 ? new ScsTraceCutOptions() : settings[0];
            }
        }

        private void TraceCutSettings_CloseSettingsWindow(object sender, System.EventArgs e)
        {
            SettingsManager.SaveSetting(TraceCutConfigFileName);
        }

        private string TraceCutConfigFileName => "TraceCut.config";
    }
}
