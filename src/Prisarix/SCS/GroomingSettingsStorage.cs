/*
 * Keeps one process-wide table of grooming settings keyed by canal type, filled with defaults when
 * the single instance is first requested. Callers receive the stored GroomingSettings objects
 * themselves, so a change made through one reference is seen by every later lookup of that canal
 * type.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.SCS
{
    public sealed class GroomingSettingsStorage
    {
        /// <summary>
        /// Creates the instance on first access and returns that same instance on every later
        /// access.
        /// </summary>
        public static GroomingSettingsStorage Instance => _instance??(_instance = new GroomingSettingsStorage());

        public CableGroupingTypeEnum CableGroupingType { get; set; }

        private static GroomingSettingsStorage? _instance;

        private readonly Dictionary<ScsCanalTypeEnum, GroomingSettings> _settings =
            new Dictionary<ScsCanalTypeEnum, GroomingSettings>();

        /// <summary>
        /// Default settings per channel type. Only CABLE limits by cable number, and its count stays
        /// at the default of 1.
        /// </summary>
        private GroomingSettingsStorage()
        {
            //по умолчанию
            _settings.Add(ScsCanalTypeEnum.CABLE, new GroomingSettings(50, ScsRestrictionCablesInCanalEnum.BY_NUMBER));
            _settings.Add(ScsCanalTypeEnum.GUTTER,
                 new GroomingSettings(85, ScsRestrictionCablesInCanalEnum.BY_VOLUME));
            _settings.Add(ScsCanalTypeEnum.TUBE,
                 new GroomingSettings(85, ScsRestrictionCablesInCanalEnum.BY_VOLUME));
            _settings.Add(ScsCanalTypeEnum.NONE,
                 new GroomingSettings(100, ScsRestrictionCablesInCanalEnum.BY_VOLUME));
        }

        public GroomingSettings GetGroomingSettings(ScsCanalTypeEnum canalType)
        {
            // The dictionary indexer throws KeyNotFoundException for any canal type other than the
            // four added in the constructor.
            var settings = _settings[canalType];

            Guard.ThrowIf.Variable.IsNull(settings, nameof(settings));

            return settings;
        }
    }
}
