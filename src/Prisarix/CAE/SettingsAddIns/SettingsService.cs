/*
 * Hosts the settings dialog: each registered add-in contributes a list of tabs, and ShowSettings
 * gathers them, shows them in one modal form, then saves everything. Activate registers the colour
 * and layer table files with SettingsManager, and Initialize adds this service to its own add-in
 * list. Its SettingsTabs getter builds the system, colour, layer and text-style tabs from the
 * injected services and freshly loaded files. It also keeps the text-style wrappers in a field so
 * the save after the dialog can write them back. GetColor reads the same colour table outside the
 * dialog.
 */
namespace Prisarix.CAE.SettingsAddIns
{
    using Prisarix.Acad;
    using Prisarix.ModuleBase;
    using Prisarix.Platform.FormExtension;
    using Prisarix.Settings;
    using Prisarix.Studio.Core;
    using Prisarix.Studio.Utils;
    using Prisarix.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Prisarix.Platform.Localization;
    using Prisarix.CAE.Localization;
    using Prisarix.Acad.Interop.NativeComponent;

    /// <summary>
    /// Settings dialog host; it registers itself as the first add-in, so its own tabs come before
    /// those of later add-ins.
    /// </summary>
    [Component]
    public sealed class SettingsService : CwComponent, ISettingsService, ISettingsAddIn
    {
        private readonly IDialogStack _dialogStack;
        private readonly ITextSettingsService _textSettingsService;
        private readonly IDirectories _directories;
        private readonly ICommonSystemSettings _systemSettingsService;
        private readonly ICwCadTextStyleMgr _cwCadTextStyleMgr;
        private readonly IAcadDBSetter _databaseSetterService;
        /// <summary>
        /// Holds the wrappers from the latest SettingsTabs build; it stays null until the tabs are
        /// first built, and then the text-style save is skipped.
        /// </summary>
        private List<TextStyleSettingsRecordWraper> _textStyleSettings;
        /// <summary>
        /// The layerSettings argument is only exposed through LayerSettings, and ColorSettings gets
        /// its own new instance, separate from the one passed to SettingsManager in Activate.
        /// </summary>
        public SettingsService(ILayerSettings layerSettings, ICommonSystemSettings systemSettingsService, ICwCadTextStyleMgr cwCadTextStyleMgr, IAcadDBSetter databaseSetterService, IDirectories directories, IDialogStack dialogStack, ITextSettingsService textSettingsService)
        {
            // A null dependency throws here, before any field is assigned.
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            Guard.ThrowIf.Argument.IsNull(databaseSetterService, nameof(databaseSetterService));
            Guard.ThrowIf.Argument.IsNull(layerSettings, nameof(layerSettings));
            Guard.ThrowIf.Argument.IsNull(systemSettingsService, nameof(systemSettingsService));
            Guard.ThrowIf.Argument.IsNull(cwCadTextStyleMgr, nameof(cwCadTextStyleMgr));
            Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));
            Guard.ThrowIf.Argument.IsNull(textSettingsService, nameof(textSettingsService));
            ColorSettings = new ColorSettings();
            LayerSettings = layerSettings;
            _systemSettingsService = systemSettingsService;
            _cwCadTextStyleMgr = cwCadTextStyleMgr;
            _databaseSetterService = databaseSetterService;
            _directories = directories;
            _dialogStack = dialogStack;
            _textSettingsService = textSettingsService;
        }

        public const string ColorConfigFileName = @"Colors.config";
        public const string LayerConfigFileName = "Layers.config";

        /// <summary>
        /// Add-ins in registration order; nothing checks for duplicates, so adding the same add-in
        /// twice makes its tabs appear twice.
        /// </summary>
        private readonly List<ISettingsAddIn> _addins = new List<ISettingsAddIn>();

        public ILayerSettings LayerSettings { get; }

        public ColorSettings ColorSettings { get; }

        public override void Activate()
        {
            // Registers the colour and layer tables before any tab loads or saves them by file
            // name.
            SettingsManager.AddSettings<ColorSettingsRecord, TableFile>(ColorConfigFileName, new ColorSettings());
            SettingsManager.AddSettings<AcadSystemLayer, TableFile>(LayerConfigFileName, null);
        }

        public override void Initialize()
        {
            AddSettingsAddIn(this);
        }

        public void ShowSettings()
        {
            // Delegates with a null type, which InitSettingsTabs receives unchanged.
            ShowSettings(null);
        }

        public void AddSettingsAddIn(ISettingsAddIn addin)
        {
            _addins.Add(addin);
        }

        private List<ISettingsControl> GetSettingsTabs()
        {
            List<ISettingsControl> tabs = new List<ISettingsControl>();
            // Each add-in's SettingsTabs getter runs once per dialog; for this service that
            // creates new controls and reloads the config files.
            foreach (ISettingsAddIn addin in _addins)
            {
                tabs.AddRange(addin.SettingsTabs);
            }
            return tabs;
        }

        public List<ISettingsControl> SettingsTabs
        {
            get
            {
                // Tabs are added in a fixed order: system, colours, layers, text styles.
                List<ISettingsControl> tabs = new List<ISettingsControl>();

                var systemSettingsControl = new SystemSettingsControl();
                systemSettingsControl.SetManager(_systemSettingsService);
                var systemSettingsTab = new SettingsControl(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Система), LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Система), systemSettingsControl);
                tabs.Add(systemSettingsTab);

                var colorSettingsControl = new ColorSettingsControl();
                // The colour, layer and text tabs pass the same second argument as the system tab.
                var colorSettingsTab = new SettingsControl(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Цвета), LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Система), colorSettingsControl);
                // Loads the file again each time the tabs are built, so the dialog shows what is
                // on disk rather than earlier unsaved edits.
                SettingsManager.LoadSetting(ColorConfigFileName);
                colorSettingsControl.SetColorData(SettingsManager.GetSettingRecords<ColorSettingsRecord>(ColorConfigFileName));
                tabs.Add(colorSettingsTab);

                var layerSettingsControl = new LayersSettingsControl();
                var layerSettingsTab = new SettingsControl(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Слои), LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Система), layerSettingsControl);
                // As with colours, the layer file is reread on each build before its records are
                // handed to the control.
                SettingsManager.LoadSetting(LayerConfigFileName);
                layerSettingsControl.SetData(SettingsManager.GetSettingRecords<AcadSystemLayer>(LayerConfigFileName));
                tabs.Add(layerSettingsTab);

                var textStylesSettingsControl = new TextStylesSettingsControl();
                var settings = _textSettingsService.LoadTextSettings();
                // Rebuilt on every call; the save on close writes the wrappers from the most
                // recent build.
                _textStyleSettings = new List<TextStyleSettingsRecordWraper>();
                foreach (var setting in settings)
                {
                    // Settings are wrapped one to one in load order, and the control is given this
                    // same list.
                    _textStyleSettings.Add(new TextStyleSettingsRecordWraper(setting));
                }
                textStylesSettingsControl.SetData(_textStyleSettings);
                // Current-document styles are offered only when a document is open; database
                // styles are always offered.
                if (_databaseSetterService.IsCurrentDoc())
                {
                    _cwCadTextStyleMgr.GetCurDocTextStyles(out string[] currentStyles);
                    textStylesSettingsControl.SetCurDocTextStyles(currentStyles);
                }
                // The out array from the manager is passed straight to the control.
                _cwCadTextStyleMgr.GetDbTextStyles(out string[] curStyles);
                textStylesSettingsControl.SetDbTextStyles(curStyles);
                // The control gets the style manager itself, so it can make its own calls on it
                // after the tab is built.
                textStylesSettingsControl.CwCadTextStyleMgr = _cwCadTextStyleMgr;
                var textStylesSettingsTab = new SettingsControl(PlatformLocalizationDictionary.Текст, LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Система), textStylesSettingsControl);
                tabs.Add(textStylesSettingsTab);
                return tabs;
            }
        }

        private void TextStyleSettingsTabCloseSettingsWindow()
        {
            if (_textStyleSettings != null)
            {
                // Unwraps each wrapper back to its record, so the save writes whatever was edited
                // through the wrappers during the dialog.
                List<TextStyleSettingsRecord> settingsToSave = _textStyleSettings.Select(recordWrapper => recordWrapper.Record).ToList();
                try
                {
                    // A failing save is logged and swallowed, so no error reaches the ShowSettings
                    // caller, and the system, colour and layer saves already done stay written.
                    _textSettingsService.SaveTextSettings(settingsToSave);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
        }

        public string LocalUserSettings
        {
            get { return _directories.LocalUserSettings; }
        }

        public CwColor GetColor(ColorTypes color)
        {
            // The record key is the enum member's name, so a member named Background looks up the
            // record "Background"; a value that is not a defined member gives a null name.
            string colorRecordKey = Enum.GetName(typeof(ColorTypes), color);
            // Looked up by the enum member's name; a missing record gives CwColor.None instead of
            // null.
            return SettingsManager.GetSettingRecord<ColorSettingsRecord>(ColorConfigFileName, colorRecordKey)?.Color ?? CwColor.None;
        }

        public void ShowSettings(Type type)
        {
            // Tabs are rebuilt on every call, so each dialog starts from the current files and
            // services.
            var tabs = GetSettingsTabs();
            // With no add-ins there are no tabs and nothing is shown or saved.
            if (tabs.Count == 0) return;
            using (var settingsForm = new SettingsForm())
            {
                settingsForm.InitSettingsTabs(tabs, type);
                // Blocks until the modal form closes; the using block then disposes the form
                // before the tab callbacks below run.
                settingsForm.ShowDialogOnOwner(_dialogStack);
            }
            // Tabs get their close callback after the form is disposed and before anything is
            // written, so edits they commit on close are included in the saves that follow.
            foreach (ISettingsControl tab in tabs)
            {
                tab.OnCloseSettingsWindow();
            }
            // All settings are saved whenever the dialog closes, whatever way it was closed.
            _systemSettingsService.Save();
            // Writes whatever SettingsManager holds for each registered file name.
            SettingsManager.SaveSetting(ColorConfigFileName);
            SettingsManager.SaveSetting(LayerConfigFileName);
            // Text styles are saved last and only when wrappers exist from a tab build.
            TextStyleSettingsTabCloseSettingsWindow();
        }
    }
}
