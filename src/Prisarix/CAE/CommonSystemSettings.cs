/*
 * Keeps the per-user system settings in memory and persists them to "SystemSettingsV2.xml" in the
 * local user settings directory. The cached instance is loaded lazily on first access and loaded
 * again from disk every time a project opens. Loading tries the current file first, then the older
 * record-table file, then built-in defaults. Deactivate writes the cached instance back through
 * Save, which loads settings first if none are cached yet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.CAE.Localization;
using Prisarix.CAE.SettingsAddIns;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Core.Events;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.CAE
{
    [Component]
    public sealed class CommonSystemSettings : CwComponent, ICommonSystemSettings
    {
        /// <summary>
        /// Null until the first read. Each project open replaces it with a new instance, so an
        /// object obtained earlier from SystemSettings is no longer the one that Save writes.
        /// </summary>
        private SystemSettings _systemSettings;
        private readonly string _filePath;
        private readonly IMessageBox _messageBox;
        private readonly string _localUserSettingsDirectory;

        public CommonSystemSettings(IMessageBox messageBox, IDirectories directories, IProjectEvents projectEvents)
        {
            Guard.ThrowIf.Argument.IsNull(directories, "directories");
            Guard.ThrowIf.Argument.IsNull(messageBox, "messageBox");
            Guard.ThrowIf.Argument.IsNull(projectEvents, "projectEvents");

            // Any in-memory change that has not been saved is overwritten when a project opens,
            // because the handler rereads the file.
            projectEvents.ProjectOpened += ReadSettingsOnProjectOpen;

            _messageBox = messageBox;
            _localUserSettingsDirectory = directories.LocalUserSettings;

            // The older file name, "SystemSettings.xml", is only used by
            // GetRestoreFromOldSettings.
            _filePath = PathCombiner.Combine(_localUserSettingsDirectory, "SystemSettingsV2.xml");
        }

        private void ReadSettingsOnProjectOpen(IProject project)
        {
            Guard.ThrowIf.Argument.IsNull(project, "project");

            _systemSettings = ReadValuesFromFile();
        }

        public override void Deactivate()
        {
            Save();
        }

        /// <summary>
        /// A current file, if present, always wins over the old one. The old file is left in place,
        /// but once Save has written the new file it is not read again.
        /// </summary>
        private SystemSettings ReadValuesFromFile()
        {
            string filePath = _filePath;
            if (File.Exists(filePath))
            {
                return ReadFromFile(filePath);
            }

            string userLocalDirectoryPath = _localUserSettingsDirectory;

            SystemSettings restoreSettings = GetRestoreFromOldSettings(userLocalDirectoryPath);
            if (restoreSettings != null)
            {
                return restoreSettings;
            }

            return GetDefaultSystemSettings();
        }

        public ISystemSettings SystemSettings => SystemSettingsInner;

        /// <summary>
        /// Reads from disk only when nothing is cached, so repeated reads of SystemSettings return
        /// the same instance until the next project open.
        /// </summary>
        private SystemSettings SystemSettingsInner => _systemSettings ?? (_systemSettings = ReadValuesFromFile());

        /// <summary>
        /// Returns null to tell ReadValuesFromFile to fall through to defaults, both when the old
        /// file is missing and when it has too many rows.
        /// </summary>
        private SystemSettings GetRestoreFromOldSettings(string userLocalDirectoryPath)
        {
            string oldPath = PathCombiner.Combine(userLocalDirectoryPath, "SystemSettings.xml");
            if (!File.Exists(oldPath))
            {
                return null;
            }

            IEnumerable<Record> records = TableFile.Open<Record>(oldPath);
            Guard.ThrowIf.Variable.IsNull(records, "records");
            List<Record> list = records.ToList();
            // The count is checked before any record is mapped. For example, 9 rows show the
            // outdated-format message and yield defaults, while 8 rows are mapped even though only
            // numbers 0 to 6 have a setting.
            if (list.Count > SystemSettingsCount)
            {
                _messageBox.Show(
                    CaeProjectLocalizationDictionary.ФорматФайлаНастроекУстарел_УстановленыЗначенияНастроекСистемыПоУмолчанию_.GetLocalizedString(),
                    CaeProjectLocalizationDictionary.НастройкиСистемы.GetLocalizedString(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);

                return null;
            }

            // Starts from constructor values rather than GetDefaultSystemSettings, so fields the
            // old format never held (for example FittingLength and IsAutoUpdate) are not given the
            // default-method values here.
            var settings = new SystemSettings();
            foreach (Record record in list)
            {
                // If two rows share a number, the later row overwrites the earlier one.
                if (record == null)
                {
                    continue;
                }

                // Record numbers map to settings by position; only 0 through 6 are mapped, and any
                // other number is skipped so the setting keeps its constructor value.
                switch (record.Number)
                {
                    case 0:
                        settings.OsnapMode = record.IsSelected;
                        break;
                    case 1:
                        settings.ConnectorAngleMode = record.IsSelected;
                        break;
                    case 2:
                        settings.ConnectorAngleDlgMode = record.IsSelected;
                        break;
                    case 3:
                        settings.CpVisConnMode = record.IsSelected;
                        break;
                    case 4:
                        settings.CpVisElemMode = record.IsSelected;
                        break;
                    case 5:
                        settings.IsShowPropPageOnCreate = record.IsSelected;
                        break;
                    case 6:
                        settings.IsShowContourCircleOnCreate = record.IsSelected;
                        break;
                    default:
                        break;
                }

            }

            return settings;
        }

        public void Save()
        {
            // Writes a one-row table, which is the shape ReadFromFile expects when it calls
            // Single.
            TableFile.Save(new List<SystemSettings>() { SystemSettingsInner }, _filePath);
        }

        /// <summary>
        /// Only InvalidOperationException is caught. Single throws it for a file with zero rows or
        /// with more than one row, and either case shows the message and returns defaults. Other
        /// exception types propagate to the caller.
        /// </summary>
        private SystemSettings ReadFromFile(string filePath)
        {
            SystemSettings res;
            try
            {
                IEnumerable<SystemSettings> settingsEnumerator = TableFile.Open<SystemSettings>(filePath);
                Guard.ThrowIf.Variable.IsNull(settingsEnumerator, "settingses");
                res = settingsEnumerator.Single();
            }
            catch (InvalidOperationException)
            {
                _messageBox.Show(
                    CaeProjectLocalizationDictionary.ФорматФайлаНастроекУстарел_УстановленыЗначенияНастроекСистемыПоУмолчанию_.GetLocalizedString(),
                    CaeProjectLocalizationDictionary.НастройкиСистемы.GetLocalizedString(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);

                return GetDefaultSystemSettings();
            }
            return res;
        }

        /// <summary>
        /// Pano builds get FittingLength 1 and the room-contour property page flag set to true.
        /// Other builds keep the constructor's FittingLength and get false for that flag.
        /// </summary>
        private static SystemSettings GetDefaultSystemSettings()
        {
            var settings = new SystemSettings
            {
                OsnapMode = true,
                ConnectorAngleMode = true,
                ConnectorAngleDlgMode = false,
                CpVisConnMode = true,
                CpVisElemMode = true,
                IsShowPropPageOnCreate = true,
            };

            if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Pano)
            {
                settings.FittingLength = 1;
            }

            settings.IsShowPropPageOnCreateRoomContour = ApplicationInformation.ApplicationType == ApplicationTypeEnum.Pano;
            settings.IsShowContourCircleOnCreate = true;

            settings.IsAutoUpdate = true;

            return settings;
        }

        /// <summary>
        /// Upper bound on the row count accepted from the old file in GetRestoreFromOldSettings.
        /// </summary>
        public static int SystemSettingsCount => 8;

        #region Record class
        /// <summary>
        /// One row of the old table file: column 0 holds the setting number and column 1 holds its
        /// on/off state.
        /// </summary>
        private sealed class Record
        {
            public Record()
            {
            }

            public Record(int number, bool state)
            {
                Number = number;
                IsSelected = state;
            }

            [ColumnInfo(Name = nameof(Number), ColumnNumber = 0)]
            public int Number { get; set; }

            [ColumnInfo(Name = nameof(IsSelected), ColumnNumber = 1)]
            public bool IsSelected { get; set; }
        }
        #endregion
    }
}
