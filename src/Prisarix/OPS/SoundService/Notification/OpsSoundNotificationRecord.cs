/*
 * Turns one notification target into a row of the sound-notification table. The three name columns
 * are copied once in the constructor. Every numeric column reads from, and writes to, the target's
 * sound-pressure extension. An accepted edit stores the value, calls SaveMe, then raises change
 * events through UpdateRecord so bound views re-read the dependent calculated columns and their
 * colours. The calculated 1000 Hz range is rounded to two decimals and coloured pass or fail
 * against thresholds rounded the same way.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsContours;
using Prisarix.Reflection;
using System.ComponentModel;
using System.Windows.Media;

namespace Prisarix.OPS.SoundService.Notification
{
    [OpsSoundNotificationTable(Text = OpsCoreLocalizationDictionary.SoundNotificationTableRecord)]
    public sealed class OpsSoundNotificationRecord : INotifyPropertyChanged
    {
        #region Immutable data

        /// <summary>
        /// Both the calculated values and the thresholds they are compared with are rounded to this
        /// many digits, so a colour always agrees with the number shown in the cell.
        /// </summary>
        private const int SoundPressureLevelPrecision = 2;
        /// <summary>
        /// Stays null for rows made with the parameterless constructor.
        /// </summary>
        private readonly IAcadContour _contour;
        /// <summary>
        /// Source of every numeric column. When it is null, each getter falls back to 0 and each
        /// setter returns without effect.
        /// </summary>
        private readonly IOpsSoundPressureLevelExtension _acoustics;
        private readonly string _locationName;
        private readonly string _objectName;
        private readonly string _warningZoneName;

        #endregion

        #region Cached backcolors

        /// <summary>
        /// Static, so a single brush per colour is shared by all rows. Yellow marks read-only
        /// cells, green a passed check and pink a failed one.
        /// </summary>
        private static readonly Brush ReadOnlyBackColor = new SolidColorBrush(System.Windows.Media.Colors.Yellow);
        private static readonly Brush PassedBackColor = new SolidColorBrush(System.Windows.Media.Colors.LawnGreen);
        private static readonly Brush FailedBackColor = new SolidColorBrush(System.Windows.Media.Colors.HotPink);

        #endregion

        #region Constructors

        /// <summary>
        /// Gives a row with empty names and no contour or extension, so every numeric column reads
        /// 0 and edits are ignored.
        /// </summary>
        public OpsSoundNotificationRecord()
        {
            _locationName = string.Empty;
            _objectName = string.Empty;
            _warningZoneName = string.Empty;
        }

        public OpsSoundNotificationRecord(OpsNotificationTarget target)
        {
            // Only the target itself is null-checked; its members are copied as they are, so a
            // target without an extension gives a row that behaves like an empty one.
            Guard.ThrowIf.Argument.IsNull(target, nameof(target));
            _contour = target.SourceContour;
            _acoustics = target.AcousticCharacteristics;
            _locationName = target.LocationName;
            _objectName = target.ObjectName;
            _warningZoneName = target.WarningZoneName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Has no column attribute, so it is not a table column; it only links the row back to its
        /// contour.
        /// </summary>
        public IAcadContour Contour => _contour;

        /// <summary>
        /// ColumnNumber sets the column order 1 to 11, and ReadOnly marks the cells a user cannot
        /// edit.
        /// </summary>
        [ColumnInfo(Text = OpsCoreLocalizationDictionary.BuildingNumberOrTerritoryColumn, ColumnNumber = 1, Width = 20, ReadOnly = true), OpsSoundNotificationTableField(Text = OpsCoreLocalizationDictionary.BuildingNumberOrTerritoryColumn)]
        public string LocationName => _locationName;
        /// <summary>
        /// Fixed read-only colour, matching the ReadOnly flag on the column.
        /// </summary>
        public Brush LocationNameBackColor => ReadOnlyBackColor;

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.WarningAndEvacuationSystemZoneColumn, ColumnNumber = 2, Width = 20, ReadOnly = true), OpsSoundNotificationTableField(Text = OpsCoreLocalizationDictionary.WarningAndEvacuationSystemZoneColumn)]
        public string WarningZoneName => _warningZoneName;
        public Brush WarningZoneNameBackColor => ReadOnlyBackColor;

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.RoomOrZoneNumberColumn, ColumnNumber = 3, Width = 20, ReadOnly = true), OpsSoundNotificationTableField(Text = OpsCoreLocalizationDictionary.RoomOrZoneNumberColumn)]
        public string ObjectName => _objectName;
        public Brush ObjectNameBackColor => ReadOnlyBackColor;

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.SoundPressureLevelMeasurementHeightColumn, ColumnNumber = 4, Width = 20), OpsSoundNotificationTableField(Text = OpsCoreLocalizationDictionary.SoundPressureLevelMeasurementHeightColumn)]
        public double MeasurementHeightMm
        {
            // Reads 0 when the row has no extension.
            get => _acoustics?.SoundPressureLevelMeasurementHeightMm ?? 0;
            set
            {
                // A negative value or a missing extension is dropped silently: nothing is stored,
                // saved or raised. The same guard sits in every editable setter.
                if (_acoustics == null || value < 0)
                {
                    return;
                }

                // Store, then SaveMe, then UpdateRecord. The change events must come after the new
                // value is in the extension, because the calculated getters read from it.
                _acoustics.SoundPressureLevelMeasurementHeightMm = value;
                _acoustics.SaveMe();
                UpdateRecord();
            }
        }

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.NoiseSoundPressureLevelColumn, ColumnNumber = 5, Width = 20), OpsSoundNotificationTableField(Text = OpsCoreLocalizationDictionary.NoiseSoundPressureLevelColumn)]
        public double NoiseLevel
        {
            get => _acoustics?.NoiseLevel ?? 0;
            set
            {
                if (_acoustics == null || value < 0)
                {
                    return;
                }

                _acoustics.NoiseLevel = value;
                _acoustics.SaveMe();
                UpdateRecord();
            }
        }

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.SoundPressureLevelExcessColumn, ColumnNumber = 6, Width = 20), OpsSoundNotificationTableField(Text = OpsCoreLocalizationDictionary.SoundPressureLevelExcessColumn)]
        public double SoundLevelOverhead
        {
            // Bound to the extension's ConstantSoundLevelOverheadStatic value.
            get => _acoustics?.ConstantSoundLevelOverheadStatic ?? 0;
            set
            {
                if (_acoustics == null || value < 0)
                {
                    return;
                }

                _acoustics.ConstantSoundLevelOverheadStatic = value;
                _acoustics.SaveMe();
                UpdateRecord();
            }
        }

        /// <summary>
        /// Has no setter, because the extension supplies this value. It is not rounded here, but
        /// the thresholds built from it are.
        /// </summary>
        [ColumnInfo(Text = OpsCoreLocalizationDictionary.RequiredSoundPressureLevelColumn, ColumnNumber = 7, Width = 20, ReadOnly = true), OpsSoundNotificationTableField(Text = OpsCoreLocalizationDictionary.RequiredSoundPressureLevelColumn)]
        public double RequiredSoundPressureLevel => _acoustics?.RequiredNotifierSoundLevel ?? 0;
        public Brush RequiredSoundPressureLevelBackColor => ReadOnlyBackColor;

        /// <summary>
        /// Besides being editable, this value feeds the threshold for the calculated minimum's
        /// colour.
        /// </summary>
        [ColumnInfo(Text = OpsCoreLocalizationDictionary.MinimumSoundPressureLevelColumn, ColumnNumber = 8, Width = 20), OpsSoundNotificationTableField(Text = OpsCoreLocalizationDictionary.MinimumSoundPressureLevelColumn)]
        public double MinimumSoundPressureLevel
        {
            get => _acoustics?.MinimumSoundPressureLevel ?? 0;
            set
            {
                if (_acoustics == null || value < 0)
                {
                    return;
                }

                _acoustics.MinimumSoundPressureLevel = value;
                _acoustics.SaveMe();
                UpdateRecord();
            }
        }

        /// <summary>
        /// Besides being editable, this value is the upper limit for the calculated maximum's
        /// colour.
        /// </summary>
        [ColumnInfo(Text = OpsCoreLocalizationDictionary.MaximumSoundPressureLevelColumn, ColumnNumber = 9, Width = 20), OpsSoundNotificationTableField(Text = OpsCoreLocalizationDictionary.MaximumSoundPressureLevelColumn)]
        public double MaximumSoundPressureLevel
        {
            get => _acoustics?.MaximumSoundPressureLevel ?? 0;
            set
            {
                if (_acoustics == null || value < 0)
                {
                    return;
                }

                _acoustics.MaximumSoundPressureLevel = value;
                _acoustics.SaveMe();
                UpdateRecord();
            }
        }

        /// <summary>
        /// Minimum of the extension's calculated range at 1000 Hz, rounded to two digits, for
        /// example 54.567 shows as 54.57. Reads 0 without an extension.
        /// </summary>
        [ColumnInfo(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevelColumn, ColumnNumber = 10, Width = 20, ReadOnly = true), OpsSoundNotificationTableField(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevelColumn)]
        public double CalculatedMinimumSoundPressureLevel => Round(_acoustics?.GetCalculatedRange(SoundFrequency.Hz1000).Minimum ?? 0);
        /// <summary>
        /// Passes when the calculated minimum is at least the rounded larger of the required and
        /// minimum levels. Example: required 60 and minimum 65 give a threshold of 65, so 64.99 is
        /// pink and 65.00 is green.
        /// </summary>
        public Brush CalculatedMinimumSoundPressureLevelBackColor => GetThresholdBackColor(CalculatedMinimumSoundPressureLevel, Round(System.Math.Max(RequiredSoundPressureLevel, MinimumSoundPressureLevel)));

        /// <summary>
        /// Maximum of the same 1000 Hz range, rounded the same way.
        /// </summary>
        [ColumnInfo(Text = OpsCoreLocalizationDictionary.CalculatedMaximumSoundPressureLevelColumn, ColumnNumber = 11, Width = 20, ReadOnly = true), OpsSoundNotificationTableField(Text = OpsCoreLocalizationDictionary.CalculatedMaximumSoundPressureLevelColumn)]
        public double CalculatedMaximumSoundPressureLevel => Round(_acoustics?.GetCalculatedRange(SoundFrequency.Hz1000).Maximum ?? 0);
        /// <summary>
        /// Passes only when strictly below the rounded maximum level. With a maximum of 100, the
        /// value 99.99 is green and 100.00 is pink.
        /// </summary>
        public Brush CalculatedMaximumSoundPressureLevelBackColor => GetUpperLimitBackColor(CalculatedMaximumSoundPressureLevel, Round(MaximumSoundPressureLevel));

        #endregion

        #region Public instance methods

        /// <summary>
        /// Raises change events for the values and colours that can move after an edit. It is also
        /// public, so callers can use it after changing the extension elsewhere.
        /// </summary>
        public void UpdateRecord()
        {
            OnPropertyChanged(nameof(NoiseLevel));
            OnPropertyChanged(nameof(SoundLevelOverhead));
            OnPropertyChanged(nameof(RequiredSoundPressureLevel));
            OnPropertyChanged(nameof(CalculatedMinimumSoundPressureLevel));
            OnPropertyChanged(nameof(CalculatedMaximumSoundPressureLevel));
            OnPropertyChanged(nameof(CalculatedMinimumSoundPressureLevelBackColor));
            OnPropertyChanged(nameof(CalculatedMaximumSoundPressureLevelBackColor));
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Math.Round with a digit count rounds midpoints to the even digit by default.
        /// </summary>
        private static double Round(double value) => System.Math.Round(value, SoundPressureLevelPrecision);
        /// <summary>
        /// The threshold is inclusive: equal values pass.
        /// </summary>
        private static Brush GetThresholdBackColor(double value, double threshold) => value >= threshold ? PassedBackColor : FailedBackColor;
        /// <summary>
        /// The limit is exclusive: equal values fail.
        /// </summary>
        private static Brush GetUpperLimitBackColor(double value, double limit) => value < limit ? PassedBackColor : FailedBackColor;
        /// <summary>
        /// When no one has subscribed, the handler is null and the call is skipped.
        /// </summary>
        private void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new(propertyName));

        #endregion
    }
}
