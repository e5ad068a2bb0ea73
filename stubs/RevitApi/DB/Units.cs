// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>A typeid string naming a spec, unit or symbol; two ids are equal when their strings are.</summary>
    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public ForgeTypeId() : this(string.Empty) { }
        public ForgeTypeId(string typeId) { TypeId = typeId ?? throw new ArgumentNullException(nameof(typeId)); }

        public string TypeId { get; }
        public bool Empty() => TypeId.Length == 0;

        public bool Equals(ForgeTypeId other) => other is not null && other.TypeId == TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId.GetHashCode();
        public override string ToString() => TypeId;

        public static bool operator ==(ForgeTypeId left, ForgeTypeId right) => left is null ? right is null : left.Equals(right);
        public static bool operator !=(ForgeTypeId left, ForgeTypeId right) => !(left == right);
    }

    /// <summary>The older unit types, as numbers.</summary>
    public enum UnitType
    {
        UT_Undefined = -2,
        UT_Custom = -1,
        UT_Length = 0,
        UT_Area = 1,
        UT_Volume = 2,
        UT_Angle = 3,
        UT_Number = 4,
    }

    /// <summary>The older display units, as numbers.</summary>
    public enum DisplayUnitType
    {
        DUT_UNDEFINED = -2,
        DUT_CUSTOM = -1,
        DUT_METERS = 0,
        DUT_CENTIMETERS = 1,
        DUT_MILLIMETERS = 2,
        DUT_DECIMAL_FEET = 3,
        DUT_FEET_FRACTIONAL_INCHES = 4,
        DUT_FRACTIONAL_INCHES = 5,
        DUT_DECIMAL_INCHES = 6,
        DUT_ACRES = 7,
        DUT_HECTARES = 8,
        DUT_METERS_CENTIMETERS = 9,
        DUT_CUBIC_YARDS = 10,
        DUT_SQUARE_FEET = 11,
        DUT_SQUARE_METERS = 12,
        DUT_CUBIC_FEET = 13,
        DUT_CUBIC_METERS = 14,
        DUT_DECIMAL_DEGREES = 15,
        DUT_DEGREES_AND_MINUTES = 16,
        DUT_GENERAL = 17,
        DUT_FIXED = 18,
        DUT_PERCENTAGE = 19,
        DUT_SQUARE_INCHES = 20,
        DUT_SQUARE_CENTIMETERS = 21,
        DUT_SQUARE_MILLIMETERS = 22,
        DUT_CUBIC_INCHES = 23,
        DUT_CUBIC_CENTIMETERS = 24,
        DUT_CUBIC_MILLIMETERS = 25,
        DUT_LITERS = 26,
        DUT_RADIANS = 213,
    }

    public enum UnitSymbolType
    {
        UST_NONE = 0,
        UST_M = 1,
        UST_CM = 2,
        UST_MM = 3,
        UST_DEGREE_SYMBOL = 22,
    }

    public enum RoundingMethod { Nearest = 0, Up = 1, Down = 2 }

    public enum UnitSystem { Imperial = 0, Metric = 1 }

    /// <summary>Converts between the host's internal units (feet, square and cubic feet, radians) and display units.</summary>
    public static class UnitUtils
    {
        private static readonly Dictionary<DisplayUnitType, double> PerInternal = new Dictionary<DisplayUnitType, double>
        {
            [DisplayUnitType.DUT_METERS] = 0.3048,
            [DisplayUnitType.DUT_CENTIMETERS] = 30.48,
            [DisplayUnitType.DUT_MILLIMETERS] = 304.8,
            [DisplayUnitType.DUT_DECIMAL_FEET] = 1,
            [DisplayUnitType.DUT_DECIMAL_INCHES] = 12,
            [DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES] = 1,
            [DisplayUnitType.DUT_FRACTIONAL_INCHES] = 12,
            [DisplayUnitType.DUT_METERS_CENTIMETERS] = 0.3048,
            [DisplayUnitType.DUT_SQUARE_FEET] = 1,
            [DisplayUnitType.DUT_SQUARE_METERS] = 0.09290304,
            [DisplayUnitType.DUT_SQUARE_INCHES] = 144,
            [DisplayUnitType.DUT_SQUARE_CENTIMETERS] = 929.0304,
            [DisplayUnitType.DUT_SQUARE_MILLIMETERS] = 92903.04,
            [DisplayUnitType.DUT_ACRES] = 1.0 / 43560,
            [DisplayUnitType.DUT_HECTARES] = 0.09290304 / 10000,
            [DisplayUnitType.DUT_CUBIC_FEET] = 1,
            [DisplayUnitType.DUT_CUBIC_METERS] = 0.028316846592,
            [DisplayUnitType.DUT_CUBIC_INCHES] = 1728,
            [DisplayUnitType.DUT_CUBIC_CENTIMETERS] = 28316.846592,
            [DisplayUnitType.DUT_CUBIC_MILLIMETERS] = 28316846.592,
            [DisplayUnitType.DUT_CUBIC_YARDS] = 1.0 / 27,
            [DisplayUnitType.DUT_LITERS] = 28.316846592,
            [DisplayUnitType.DUT_RADIANS] = 1,
            [DisplayUnitType.DUT_DECIMAL_DEGREES] = 180 / Math.PI,
            [DisplayUnitType.DUT_DEGREES_AND_MINUTES] = 180 / Math.PI,
            [DisplayUnitType.DUT_GENERAL] = 1,
            [DisplayUnitType.DUT_FIXED] = 1,
            [DisplayUnitType.DUT_PERCENTAGE] = 100,
        };

        public static double ConvertFromInternalUnits(double value, DisplayUnitType displayUnit) => value * Factor(displayUnit);
        public static double ConvertToInternalUnits(double value, DisplayUnitType displayUnit) => value / Factor(displayUnit);

        /// <summary>
        /// Display units missing from the table, such as DUT_UNDEFINED and DUT_CUSTOM, throw
        /// System.ArgumentException here, whereas Revit reports a display unit it cannot convert
        /// with its own Autodesk.Revit.Exceptions.ArgumentException.
        /// </summary>
        private static double Factor(DisplayUnitType displayUnit) =>
            PerInternal.TryGetValue(displayUnit, out var factor) ? factor : throw new ArgumentException($"The stand-in does not convert {displayUnit}.", nameof(displayUnit));
    }

    /// <summary>How values of one spec are shown: units, symbol, rounding.</summary>
    public class FormatOptions
    {
        private ForgeTypeId _unitTypeId = new ForgeTypeId();
        private ForgeTypeId _symbolTypeId = new ForgeTypeId();

        public FormatOptions() { UseDefault = true; }
        public FormatOptions(ForgeTypeId unitTypeId) { _unitTypeId = unitTypeId; }
        public FormatOptions(ForgeTypeId unitTypeId, ForgeTypeId symbolTypeId) { _unitTypeId = unitTypeId; _symbolTypeId = symbolTypeId; }
        public FormatOptions(DisplayUnitType displayUnits) { DisplayUnits = displayUnits; }
        public FormatOptions(FormatOptions other)
        {
            UseDefault = other.UseDefault;
            RoundingMethod = other.RoundingMethod;
            Accuracy = other.Accuracy;
            DisplayUnits = other.DisplayUnits;
            UnitSymbol = other.UnitSymbol;
            _unitTypeId = other._unitTypeId;
            _symbolTypeId = other._symbolTypeId;
        }

        public bool UseDefault { get; set; }
        public RoundingMethod RoundingMethod { get; set; } = RoundingMethod.Nearest;

        private double _accuracy = 0.01;

        public double Accuracy
        {
            get => _accuracy;
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException(nameof(value), "The accuracy must be positive.");
                _accuracy = value;
            }
        }

        public DisplayUnitType DisplayUnits { get; set; } = DisplayUnitType.DUT_METERS;
        public UnitSymbolType UnitSymbol { get; set; } = UnitSymbolType.UST_NONE;
        public bool SuppressTrailingZeros { get; set; }
        public bool SuppressLeadingZeros { get; set; }
        public bool UseDigitGrouping { get; set; }
        public bool UsePlusPrefix { get; set; }

        public ForgeTypeId GetUnitTypeId() => _unitTypeId;
        public void SetUnitTypeId(ForgeTypeId unitTypeId) => _unitTypeId = unitTypeId ?? throw new ArgumentNullException(nameof(unitTypeId));
        public ForgeTypeId GetSymbolTypeId() => _symbolTypeId;
        public void SetSymbolTypeId(ForgeTypeId symbolTypeId) => _symbolTypeId = symbolTypeId ?? throw new ArgumentNullException(nameof(symbolTypeId));
        /// <summary>
        /// This is always true in the stub; in Revit it turns false once the object has been
        /// disposed.
        /// </summary>
        public bool IsValidObject => true;
    }

    /// <summary>The document's units: format options by spec (or by older unit type).</summary>
    public class Units
    {
        private readonly Dictionary<ForgeTypeId, FormatOptions> _bySpec = new Dictionary<ForgeTypeId, FormatOptions>();
        private readonly Dictionary<UnitType, FormatOptions> _byUnitType = new Dictionary<UnitType, FormatOptions>();

        public Units(UnitSystem unitSystem) { UnitSystem = unitSystem; }

        public UnitSystem UnitSystem { get; }
        public char DecimalSymbol { get; set; } = '.';

        /// <summary>The options of the spec; a spec never set gets options of its own, kept from then on.</summary>
        public FormatOptions GetFormatOptions(ForgeTypeId specTypeId)
        {
            if (specTypeId == null)
                throw new ArgumentNullException(nameof(specTypeId));
            // This stub gives default options to any spec it has not seen before, even an empty or
            // non-measurable id. Revit's GetFormatOptions throws an ArgumentException for an id
            // that is not a measurable spec.
            if (!_bySpec.TryGetValue(specTypeId, out var options))
                _bySpec[specTypeId] = options = new FormatOptions();
            return options;
        }

        public void SetFormatOptions(ForgeTypeId specTypeId, FormatOptions options) =>
            _bySpec[specTypeId ?? throw new ArgumentNullException(nameof(specTypeId))] = options ?? throw new ArgumentNullException(nameof(options));

        public FormatOptions GetFormatOptions(UnitType unitType)
        {
            if (!_byUnitType.TryGetValue(unitType, out var options))
                _byUnitType[unitType] = options = new FormatOptions();
            return options;
        }

        public void SetFormatOptions(UnitType unitType, FormatOptions options) =>
            _byUnitType[unitType] = options ?? throw new ArgumentNullException(nameof(options));
    }
}
