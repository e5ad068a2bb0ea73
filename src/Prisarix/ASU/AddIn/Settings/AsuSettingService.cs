/*
 * Serves the ASU project settings, stored in AsuSettings.xml inside the project, through several
 * interfaces: model settings, automation scheme settings, project check switches and marking
 * settings. The base ProjectSettingsService holds the loaded AsuSettings object and does the file
 * reading and saving. This class adds the marking masks, which load from the same project path
 * right after the XML file.
 */
using Prisarix.ASU.AddIn.Marking;
using Prisarix.ASU.AddIn.Reports.AutomationScheme;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.Piping.Common.Module;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using System;
using System.IO;

namespace Prisarix.ASU.AddIn.Settings
{
    [Component]
    public sealed class AsuSettingService : ProjectSettingsService<AsuSettings>, IAsuSettingService, IAutomationSchemeSettings, IProjectCheckSettings, IMarkingSettings
    {
        private const string FileName = "AsuSettings.xml";
        private readonly IAsuMarkingMasks _masks;

        public AsuSettingService(IDirectories directories, IAsuMarkingMasks masks) : base(directories)
        {
            Guard.ThrowIf.Argument.IsNull(directories);
            Guard.ThrowIf.Argument.IsNull(masks);
            _masks = masks;
        }

        /// <summary>
        /// Builds a new ModelSettings wrapper on each access, around the current settings object
        /// and this service.
        /// </summary>
        ModelSettings IAsuSettingService.Settings => new ModelSettings(Settings, this);

        MarkingMasks IMarkingSettings.Masks => _masks.Masks;

        AsuLetterCodes IMarkingSettings.LetterCodes => Settings.LetterCodes;

        /// <summary>
        /// Handlers are attached to the masks' own Changed event; nothing here links them to
        /// changes made in AsuSettings.
        /// </summary>
        event EventHandler IMarkingSettings.Changed
        {
            add => _masks.Changed += value;
            remove => _masks.Changed -= value;
        }

        AutomationSchemeSheets IAutomationSchemeSettings.Sheets => Settings.AutomationSchemeSheets;

        /// <summary>
        /// A new caption is assembled on each read from the four show flags.
        /// </summary>
        AutomationSchemeCaption IAutomationSchemeSettings.Caption => new AutomationSchemeCaption(Settings.AutomationSchemeShowsName, Settings.AutomationSchemeShowsRange, Settings.AutomationSchemeShowsSignalType, Settings.AutomationSchemeShowsConnectionScheme);

        AutomationSchemeFrame IAutomationSchemeSettings.Frame => Settings.AutomationSchemeFrame;

        public void Load(string projectPath)
        {
            Guard.ThrowIf.Argument.IsNull(projectPath);

            LoadSettings(projectPath, FileName);
            _masks.Load(projectPath);
        }

        bool IProjectCheckSettings.IsOn(string checkId)
        {
            Guard.ThrowIf.Argument.IsNull(checkId);

            return Settings.IsCheckOn(checkId);
        }

        void IProjectCheckSettings.Switch(string checkId, bool on)
        {
            Guard.ThrowIf.Argument.IsNull(checkId);

            Settings.SwitchCheck(checkId, on);
            // The check stays switched in memory even when saving fails, because I/O and access
            // errors are swallowed here; any other exception still propagates to the caller.
            try
            {
                Save();
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        void IAsuSettingService.Save() => Save();
    }
}
