/*
 * Holds the routing-fill rules for one canal type: a fill limit kept between 1 and 100, a
 * restriction kind and a cable count. Both numeric setters silently drop invalid input rather than
 * throwing.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.SCS
{
    public sealed class GroomingSettings
    {
        private double _maxFill = 50;
        public GroomingMethodEnum GroomingMethod { get; set; }

        public double MaxFill
        {
            get => _maxFill;
            set
            {
                // A rejected value leaves the field unchanged, so setting 120 keeps 50 or whatever
                // value was last accepted.
                if (value < 1 || value > 100) return;
                _maxFill = value;
            }
        }

        public ScsRestrictionCablesInCanalEnum RestrictCablesType { get; set; }
        private int _restrictCablesCount = 1;

        public int RestrictCablesCount
        {
            get => _restrictCablesCount;
            set
            {
                // Zero or negative counts are ignored, so the count stays at 1 or at its last
                // accepted value.
                if (value <= 0) return;
                _restrictCablesCount = value;
            }
        }

        /// <summary>
        /// Values go through the property setters, so new GroomingSettings(0, t, 0) yields MaxFill
        /// 50 and RestrictCablesCount 1. The method always starts as NOT_SET.
        /// </summary>
        public GroomingSettings(double maxFill, ScsRestrictionCablesInCanalEnum restrictionType, int cableCount = 1)
        {
            MaxFill = maxFill;
            RestrictCablesType = restrictionType;
            RestrictCablesCount = cableCount;
            GroomingMethod = GroomingMethodEnum.NOT_SET;
        }
    }
}
