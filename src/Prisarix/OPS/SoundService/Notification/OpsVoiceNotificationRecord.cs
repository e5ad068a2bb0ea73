/*
 * Turns one notification target into a row of the voice-notification table. Names are copied in
 * the constructor, and numeric columns read and write through the target's sound-pressure
 * extension. An accepted edit is stored, saved with SaveMe and announced through UpdateRecord.
 * Unlike the sound row, this row has no editable minimum or maximum columns. The 1000 Hz
 * calculated minimum is checked against the required level alone. The 500, 2000 and 4000 Hz
 * minimums get a pass or fail colour only when the noise level counts as high under
 * OpsNotificationRules; otherwise they are shown yellow.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.SoundService.Rules;
using Prisarix.Reflection;
using System.ComponentModel;
using System.Windows.Media;

namespace Prisarix.OPS.SoundService.Notification
{
    [OpsVoiceNotificationTable(Text = OpsCoreLocalizationDictionary.VoiceNotificationTableRecord)]
    public sealed class OpsVoiceNotificationRecord : INotifyPropertyChanged
    {
        #region Immutable data

        /// <summary>
        /// Calculated values and their threshold are both rounded to this many digits, so the
        /// colour matches the displayed number.
        /// </summary>
        private const int SoundPressureLevelPrecision = 2;
        private readonly IAcadContour _contour;
        /// <summary>
        /// When null, every numeric getter returns 0 and every setter does nothing.
        /// </summary>
        private readonly IOpsSoundPressureLevelExtension _acoustics;
        private readonly string _locationName;
        private readonly string _objectName;
        private readonly string _warningZoneName;

        #endregion

        #region Cached backcolors

        /// <summary>
        /// Shared static brushes: yellow for read-only or unchecked cells, green for pass and pink
        /// for fail.
        /// </summary>
        private static readonly Brush ReadOnlyBackColor = new SolidColorBrush(System.Windows.Media.Colors.Yellow);
        private static readonly Brush PassedBackColor = new SolidColorBrush(System.Windows.Media.Colors.LawnGreen);
        private static readonly Brush FailedBackColor = new SolidColorBrush(System.Windows.Media.Colors.HotPink);

        #endregion

        #region Constructors

        /// <summary>
        /// Gives an empty row with a null contour and extension; its numeric columns read 0.
        /// </summary>
        public OpsVoiceNotificationRecord()
        {
            _locationName = string.Empty;
            _objectName = string.Empty;
            _warningZoneName = string.Empty;
        }

        public OpsVoiceNotificationRecord(OpsNotificationTarget target)
        {
            // Only the target is checked for null; a target without an extension gives a row whose
            // edits are ignored.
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
        /// Not a table column; it links the row to its source contour.
        /// </summary>
        public IAcadContour Contour => _contour;

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.BuildingNumberOrTerritoryColumn, ColumnNumber = 1, Width = 20, ReadOnly = true), OpsVoiceNotificationTableField(Text = OpsCoreLocalizationDictionary.BuildingNumberOrTerritoryColumn)]
        public string LocationName => _locationName;
        public Brush LocationNameBackColor => ReadOnlyBackColor;

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.WarningAndEvacuationSystemZoneColumn, ColumnNumber = 2, Width = 20, ReadOnly = true), OpsVoiceNotificationTableField(Text = OpsCoreLocalizationDictionary.WarningAndEvacuationSystemZoneColumn)]
        public string WarningZoneName => _warningZoneName;
        public Brush WarningZoneNameBackColor => ReadOnlyBackColor;

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.RoomOrZoneNumberColumn, ColumnNumber = 3, Width = 20, ReadOnly = true), OpsVoiceNotificationTableField(Text = OpsCoreLocalizationDictionary.RoomOrZoneNumberColumn)]
        public string ObjectName => _objectName;
        public Brush ObjectNameBackColor => ReadOnlyBackColor;

        /// <summary>
        /// The column number sets the order; columns 4 to 6 are the only editable ones in this
        /// table.
        /// </summary>
        [ColumnInfo(Text = OpsCoreLocalizationDictionary.SoundPressureLevelMeasurementHeightColumn, ColumnNumber = 4, Width = 20), OpsVoiceNotificationTableField(Text = OpsCoreLocalizationDictionary.SoundPressureLevelMeasurementHeightColumn)]
        public double MeasurementHeightMm
        {
            get => _acoustics?.SoundPressureLevelMeasurementHeightMm ?? 0;
            set
            {
                // Negative input, or a row without an extension, is ignored without saving or
                // raising events. This guard is repeated in each setter.
                if (_acoustics == null || value < 0)
                {
                    return;
                }

                // The value must be stored before UpdateRecord, because the calculated getters
                // re-read the extension when the events fire.
                _acoustics.SoundPressureLevelMeasurementHeightMm = value;
                _acoustics.SaveMe();
                UpdateRecord();
            }
        }

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.NoiseSoundPressureLevelColumn, ColumnNumber = 5, Width = 20), OpsVoiceNotificationTableField(Text = OpsCoreLocalizationDictionary.NoiseSoundPressureLevelColumn)]
        public double NoiseLevel
        {
            // A change here also changes the colours of the three per-frequency columns, through
            // IsHighNoiseLevel.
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

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.SoundPressureLevelExcessColumn, ColumnNumber = 6, Width = 20), OpsVoiceNotificationTableField(Text = OpsCoreLocalizationDictionary.SoundPressureLevelExcessColumn)]
        public double SoundLevelOverhead
        {
            // Bound to the extension's ConstantSoundLevelOverheadStatic.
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
        /// Read-only and supplied by the extension. It is the single threshold for every pass or
        /// fail colour in this row.
        /// </summary>
        [ColumnInfo(Text = OpsCoreLocalizationDictionary.RequiredSoundPressureLevelColumn, ColumnNumber = 7, Width = 20, ReadOnly = true), OpsVoiceNotificationTableField(Text = OpsCoreLocalizationDictionary.RequiredSoundPressureLevelColumn)]
        public double RequiredSoundPressureLevel => _acoustics?.RequiredNotifierSoundLevel ?? 0;
        public Brush RequiredSoundPressureLevelBackColor => ReadOnlyBackColor;

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevelColumn, ColumnNumber = 8, Width = 20, ReadOnly = true), OpsVoiceNotificationTableField(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevelColumn)]
        public double CalculatedMinimumSoundPressureLevel => GetCalculatedMinimum(SoundFrequency.Hz1000);
        /// <summary>
        /// Passes when the rounded minimum is at least the rounded required level. With a required
        /// level of 60.004 (shown as 60.00), a value of 60.00 is green.
        /// </summary>
        public Brush CalculatedMinimumSoundPressureLevelBackColor => GetThresholdBackColor(CalculatedMinimumSoundPressureLevel, Round(RequiredSoundPressureLevel));

        /// <summary>
        /// Same calculation as the 1000 Hz column, at 500 Hz.
        /// </summary>
        [ColumnInfo(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel500HzColumn, ColumnNumber = 9, Width = 20, ReadOnly = true), OpsVoiceNotificationTableField(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel500HzColumn)]
        public double CalculatedMinimumSoundPressureLevel500Hz => GetCalculatedMinimum(SoundFrequency.Hz500);
        /// <summary>
        /// Coloured by GetPerFrequencyBackColor, so the colour depends on the noise level as well
        /// as on this value.
        /// </summary>
        public Brush CalculatedMinimumSoundPressureLevel500HzBackColor => GetPerFrequencyBackColor(CalculatedMinimumSoundPressureLevel500Hz);

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel2000HzColumn, ColumnNumber = 10, Width = 20, ReadOnly = true), OpsVoiceNotificationTableField(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel2000HzColumn)]
        public double CalculatedMinimumSoundPressureLevel2000Hz => GetCalculatedMinimum(SoundFrequency.Hz2000);
        public Brush CalculatedMinimumSoundPressureLevel2000HzBackColor => GetPerFrequencyBackColor(CalculatedMinimumSoundPressureLevel2000Hz);

        [ColumnInfo(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel4000HzColumn, ColumnNumber = 11, Width = 20, ReadOnly = true), OpsVoiceNotificationTableField(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel4000HzColumn)]
        public double CalculatedMinimumSoundPressureLevel4000Hz => GetCalculatedMinimum(SoundFrequency.Hz4000);
        public Brush CalculatedMinimumSoundPressureLevel4000HzBackColor => GetPerFrequencyBackColor(CalculatedMinimumSoundPressureLevel4000Hz);

        #endregion

        #region Public instance methods

        /// <summary>
        /// Raises each value and its colour one after the other for the columns an edit can affect.
        /// MeasurementHeightMm is not among them.
        /// </summary>
        public void UpdateRecord()
        {
            OnPropertyChanged(nameof(NoiseLevel));
            OnPropertyChanged(nameof(SoundLevelOverhead));
            OnPropertyChanged(nameof(RequiredSoundPressureLevel));
            OnPropertyChanged(nameof(CalculatedMinimumSoundPressureLevel));
            OnPropertyChanged(nameof(CalculatedMinimumSoundPressureLevelBackColor));
            OnPropertyChanged(nameof(CalculatedMinimumSoundPressureLevel500Hz));
            OnPropertyChanged(nameof(CalculatedMinimumSoundPressureLevel500HzBackColor));
            OnPropertyChanged(nameof(CalculatedMinimumSoundPressureLevel2000Hz));
            OnPropertyChanged(nameof(CalculatedMinimumSoundPressureLevel2000HzBackColor));
            OnPropertyChanged(nameof(CalculatedMinimumSoundPressureLevel4000Hz));
            OnPropertyChanged(nameof(CalculatedMinimumSoundPressureLevel4000HzBackColor));
        }

        #endregion

        #region Private instance methods

        /// <summary>
        /// Minimum of the extension's calculated range at the given frequency, rounded to two
        /// digits. Without an extension it is 0.
        /// </summary>
        private double GetCalculatedMinimum(SoundFrequency frequency) => Round(_acoustics?.GetCalculatedRange(frequency).Minimum ?? 0);
        /// <summary>
        /// When the noise is high by the rules, the value is checked against the rounded required
        /// level, with equality passing. Otherwise the cell gets the neutral yellow brush, with no
        /// pass or fail shown.
        /// </summary>
        private Brush GetPerFrequencyBackColor(double calculatedMinimum) => OpsNotificationRules.IsHighNoiseLevel(NoiseLevel) ? GetThresholdBackColor(calculatedMinimum, Round(RequiredSoundPressureLevel)) : ReadOnlyBackColor;

        #endregion

        #region Private Static methods

        private static double Round(double value) => System.Math.Round(value, SoundPressureLevelPrecision);
        /// <summary>
        /// Inclusive check: a value equal to the threshold passes.
        /// </summary>
        private static Brush GetThresholdBackColor(double value, double threshold) => value >= threshold ? PassedBackColor : FailedBackColor;

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Skipped when nothing has subscribed.
        /// </summary>
        private void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new(propertyName));

        #endregion
    }
}
