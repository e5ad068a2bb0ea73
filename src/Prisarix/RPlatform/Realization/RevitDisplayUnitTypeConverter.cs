/*
 * Converts in both directions between the project's RevitDisplayUnitType enum and Revit's
 * ForgeTypeId unit identifiers. A single lazily created instance builds one two-sided table in its
 * constructor, pairing each supported enum member with the UnitTypeId property of the same name.
 * Both conversion methods then only read that table; nothing else in the class writes to it.
 * Callers reach the converter only through Instance, so the table is filled once, before the first
 * lookup. ToUnitTypeId handles Watts_Custom before it reaches the table, and
 * ToRevitDisplayUnitType null-checks its argument before looking anything up.
 */
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;
using System;

namespace Prisarix.RPlatform.Realization
{
    /// <summary>
    /// Sealed, with a private constructor, so Instance is the only way to get an object of this
    /// class. The set of mappings can only change by editing FillDictionary, not from outside the
    /// class.
    /// </summary>
    internal sealed class RevitDisplayUnitTypeConverter
    {
        /// <summary>
        /// Holds every enum-to-id pair and answers lookups keyed on either side. Only
        /// FillDictionary writes to it, and only during construction. After Instance returns it is
        /// only read, so both conversion methods share this one piece of state and keep none of
        /// their own.
        /// </summary>
        private readonly TwoSidedDictionary<RevitDisplayUnitType, ForgeTypeId> _twoSidedDictionary = new TwoSidedDictionary<RevitDisplayUnitType, ForgeTypeId>();

        /// <summary>
        /// Lazy&lt;T&gt; built from a factory delegate alone uses ExecutionAndPublication mode.
        /// Even if several threads read Instance at the same time, the constructor, and with it the
        /// whole FillDictionary pass, runs once, and all of them get the same filled object. If
        /// construction throws, Lazy caches that exception and rethrows it on every later access.
        /// </summary>
        private static readonly Lazy<RevitDisplayUnitTypeConverter> _instance = new Lazy<RevitDisplayUnitTypeConverter>(() =>
        {
            return new RevitDisplayUnitTypeConverter();
        }
        );

        /// <summary>
        /// Private so the singleton cannot be bypassed. It fills the table before returning, so no
        /// caller ever receives an instance whose table has not been filled yet.
        /// </summary>
        private RevitDisplayUnitTypeConverter()
        {
            FillDictionary();
        }

        /// <summary>
        /// The first read runs the Lazy factory and therefore FillDictionary; every later read
        /// returns that same cached object without rebuilding the table.
        /// </summary>
        public static RevitDisplayUnitTypeConverter Instance
        {
            get
            {
                return _instance.Value;
            }
        }

        /// <summary>
        /// Returns the id paired with the given member. Worked case: Meters is not Watts_Custom, so
        /// the call goes to the table and returns the id stored by FillDictionary's Meters pair,
        /// which is UnitTypeId.Meters. A member that FillDictionary never adds and that this method
        /// does not intercept goes to the table's Get as a key with no pair. So a member added to
        /// the enum needs either a pair below or a branch here.
        /// </summary>
        public ForgeTypeId ToUnitTypeId(RevitDisplayUnitType displayUnitType)
        {
            // Watts_Custom has no pair in the table, so this branch answers it with a new
            // ForgeTypeId from the parameterless constructor instead of looking it up. Without
            // this branch Watts_Custom would reach the table as a key with no pair. The mapping is
            // one-way: the table holds no pair that leads back to Watts_Custom.
            if (displayUnitType == RevitDisplayUnitType.Watts_Custom)
                return new ForgeTypeId();

            return _twoSidedDictionary.Get(displayUnitType);
        }

        /// <summary>
        /// The reverse of ToUnitTypeId: finds the enum member whose pair holds the given id. Worked
        /// case: UnitTypeId.Kilonewtons matches the pair added for Kilonewtons, so that member
        /// comes back. An id that FillDictionary never paired goes to the table's Get as a key with
        /// no pair.
        /// </summary>
        public RevitDisplayUnitType ToRevitDisplayUnitType(ForgeTypeId unitTypeId)
        {
            // This check runs before the lookup, so a null argument stops here, with the parameter
            // name passed along, instead of reaching the table as a key.
            Guard.ThrowIf.Argument.IsNull(unitTypeId, nameof(unitTypeId));

            // Because Celsius and CelsiusInterval are paired with different ids,
            // UnitTypeId.Celsius gives back Celsius and never CelsiusInterval; the same holds for
            // each temperature scale and its interval member.
            return _twoSidedDictionary.Get(unitTypeId);
        }

        /// <summary>
        /// Called only from the private constructor, so it runs once per process. Each call below
        /// adds one enum member paired with one id. Because the table is read from both sides,
        /// using the same member or the same id in two pairs would make one direction ambiguous.
        /// Keep both sides unique when adding lines.
        /// </summary>
        private void FillDictionary()
        {
            // None_Obsolete is the one member paired with an id from the parameterless ForgeTypeId
            // constructor rather than a UnitTypeId property. ToUnitTypeId builds its Watts_Custom
            // result the same way, but only None_Obsolete has a pair in the table.
            _twoSidedDictionary.Add(RevitDisplayUnitType.None_Obsolete, new ForgeTypeId());

            // Every pair from here on uses the UnitTypeId property whose name matches the enum
            // member exactly. Renaming a member on either side means renaming the other to keep
            // the pairing name for name.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Meters, UnitTypeId.Meters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Centimeters, UnitTypeId.Centimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Millimeters, UnitTypeId.Millimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Feet, UnitTypeId.Feet);
            // FeetFractionalInches and FractionalInches are pairs in their own right with their
            // own ids. They are not built from the Feet and Inches pairs, so each compound format
            // maps only to its own member.
            _twoSidedDictionary.Add(RevitDisplayUnitType.FeetFractionalInches, UnitTypeId.FeetFractionalInches);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FractionalInches, UnitTypeId.FractionalInches);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Inches, UnitTypeId.Inches);
            // Acres and Hectares sit in the length block but are ordinary pairs. The table is
            // looked up by key, so grouping lines by physical quantity helps readers but is not
            // needed for lookups.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Acres, UnitTypeId.Acres);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Hectares, UnitTypeId.Hectares);
            // MetersCentimeters, like the fractional-inch formats above, is its own pair rather
            // than a combination of the Meters and Centimeters pairs.
            _twoSidedDictionary.Add(RevitDisplayUnitType.MetersCentimeters, UnitTypeId.MetersCentimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicYards, UnitTypeId.CubicYards);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareFeet, UnitTypeId.SquareFeet);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareMeters, UnitTypeId.SquareMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicFeet, UnitTypeId.CubicFeet);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicMeters, UnitTypeId.CubicMeters);
            // Degrees, DegreesMinutes, SlopeDegrees, Radians and Gradians are five separate pairs,
            // so an angle id converts only to the member it was paired with, not to another angle
            // unit.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Degrees, UnitTypeId.Degrees);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DegreesMinutes, UnitTypeId.DegreesMinutes);
            // General, Fixed and Percentage are ordinary pairs with no special branch in either
            // conversion method. Watts_Custom is the only member that ToUnitTypeId handles before
            // the table.
            _twoSidedDictionary.Add(RevitDisplayUnitType.General, UnitTypeId.General);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Fixed, UnitTypeId.Fixed);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Percentage, UnitTypeId.Percentage);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareInches, UnitTypeId.SquareInches);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareCentimeters, UnitTypeId.SquareCentimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareMillimeters, UnitTypeId.SquareMillimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicInches, UnitTypeId.CubicInches);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicCentimeters, UnitTypeId.CubicCentimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicMillimeters, UnitTypeId.CubicMillimeters);
            // Liters and UsGallons are volume pairs kept apart from the flow pairs such as
            // LitersPerSecond and UsGallonsPerMinute further down; each volume and flow unit needs
            // its own line.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Liters, UnitTypeId.Liters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.UsGallons, UnitTypeId.UsGallons);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilogramsPerCubicMeter, UnitTypeId.KilogramsPerCubicMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundsMassPerCubicFoot, UnitTypeId.PoundsMassPerCubicFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundsMassPerCubicInch, UnitTypeId.PoundsMassPerCubicInch);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BritishThermalUnits, UnitTypeId.BritishThermalUnits);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Calories, UnitTypeId.Calories);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Kilocalories, UnitTypeId.Kilocalories);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Joules, UnitTypeId.Joules);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilowattHours, UnitTypeId.KilowattHours);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Therms, UnitTypeId.Therms);
            _twoSidedDictionary.Add(RevitDisplayUnitType.InchesOfWater60DegreesFahrenheitPer100Feet, UnitTypeId.InchesOfWater60DegreesFahrenheitPer100Feet);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PascalsPerMeter, UnitTypeId.PascalsPerMeter);
            // Watts has an ordinary pair, so ToUnitTypeId(Watts) reads the table and returns
            // UnitTypeId.Watts. Watts_Custom is caught before the table, so the two members lead
            // to different ids.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Watts, UnitTypeId.Watts);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Kilowatts, UnitTypeId.Kilowatts);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BritishThermalUnitsPerSecond, UnitTypeId.BritishThermalUnitsPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BritishThermalUnitsPerHour, UnitTypeId.BritishThermalUnitsPerHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CaloriesPerSecond, UnitTypeId.CaloriesPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilocaloriesPerSecond, UnitTypeId.KilocaloriesPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.WattsPerSquareFoot, UnitTypeId.WattsPerSquareFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.WattsPerSquareMeter, UnitTypeId.WattsPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.InchesOfWater60DegreesFahrenheit, UnitTypeId.InchesOfWater60DegreesFahrenheit);
            // Pascals, Kilopascals and Megapascals each have their own pair. NewtonsPerSquareMeter
            // and the other area-force members further down are separate pairs again, even where
            // they measure the same quantity.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Pascals, UnitTypeId.Pascals);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Kilopascals, UnitTypeId.Kilopascals);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Megapascals, UnitTypeId.Megapascals);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundsForcePerSquareInch, UnitTypeId.PoundsForcePerSquareInch);
            _twoSidedDictionary.Add(RevitDisplayUnitType.InchesOfMercury32DegreesFahrenheit, UnitTypeId.InchesOfMercury32DegreesFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MillimetersOfMercury, UnitTypeId.MillimetersOfMercury);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Atmospheres, UnitTypeId.Atmospheres);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Bars, UnitTypeId.Bars);
            // Fahrenheit, Celsius, Kelvin and Rankine are paired here, and their interval members
            // get their own pairs near the end. Keeping the two sets apart is what lets
            // ToRevitDisplayUnitType tell an absolute temperature id from an interval id.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Fahrenheit, UnitTypeId.Fahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Celsius, UnitTypeId.Celsius);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Kelvin, UnitTypeId.Kelvin);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Rankine, UnitTypeId.Rankine);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FeetPerMinute, UnitTypeId.FeetPerMinute);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MetersPerSecond, UnitTypeId.MetersPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CentimetersPerMinute, UnitTypeId.CentimetersPerMinute);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicFeetPerMinute, UnitTypeId.CubicFeetPerMinute);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LitersPerSecond, UnitTypeId.LitersPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicMetersPerSecond, UnitTypeId.CubicMetersPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicMetersPerHour, UnitTypeId.CubicMetersPerHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.UsGallonsPerMinute, UnitTypeId.UsGallonsPerMinute);
            _twoSidedDictionary.Add(RevitDisplayUnitType.UsGallonsPerHour, UnitTypeId.UsGallonsPerHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Amperes, UnitTypeId.Amperes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Kiloamperes, UnitTypeId.Kiloamperes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Milliamperes, UnitTypeId.Milliamperes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Volts, UnitTypeId.Volts);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Kilovolts, UnitTypeId.Kilovolts);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Millivolts, UnitTypeId.Millivolts);
            // Hertz and CyclesPerSecond are separate pairs with different ids, so each converts
            // back to its own member.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Hertz, UnitTypeId.Hertz);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CyclesPerSecond, UnitTypeId.CyclesPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Lux, UnitTypeId.Lux);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Footcandles, UnitTypeId.Footcandles);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Footlamberts, UnitTypeId.Footlamberts);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CandelasPerSquareMeter, UnitTypeId.CandelasPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Candelas, UnitTypeId.Candelas);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Lumens, UnitTypeId.Lumens);
            _twoSidedDictionary.Add(RevitDisplayUnitType.VoltAmperes, UnitTypeId.VoltAmperes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilovoltAmperes, UnitTypeId.KilovoltAmperes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Horsepower, UnitTypeId.Horsepower);
            // The force, linear-force, area-force and moment blocks below each list their metric
            // and imperial units as separate pairs. A line left out of one block removes the
            // mapping for that single unit, not for the whole block.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Newtons, UnitTypeId.Newtons);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Dekanewtons, UnitTypeId.Dekanewtons);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Kilonewtons, UnitTypeId.Kilonewtons);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Meganewtons, UnitTypeId.Meganewtons);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Kips, UnitTypeId.Kips);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilogramsForce, UnitTypeId.KilogramsForce);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TonnesForce, UnitTypeId.TonnesForce);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundsForce, UnitTypeId.PoundsForce);
            _twoSidedDictionary.Add(RevitDisplayUnitType.NewtonsPerMeter, UnitTypeId.NewtonsPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DekanewtonsPerMeter, UnitTypeId.DekanewtonsPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilonewtonsPerMeter, UnitTypeId.KilonewtonsPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MeganewtonsPerMeter, UnitTypeId.MeganewtonsPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KipsPerFoot, UnitTypeId.KipsPerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilogramsForcePerMeter, UnitTypeId.KilogramsForcePerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TonnesForcePerMeter, UnitTypeId.TonnesForcePerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundsForcePerFoot, UnitTypeId.PoundsForcePerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.NewtonsPerSquareMeter, UnitTypeId.NewtonsPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DekanewtonsPerSquareMeter, UnitTypeId.DekanewtonsPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilonewtonsPerSquareMeter, UnitTypeId.KilonewtonsPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MeganewtonsPerSquareMeter, UnitTypeId.MeganewtonsPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KipsPerSquareFoot, UnitTypeId.KipsPerSquareFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilogramsForcePerSquareMeter, UnitTypeId.KilogramsForcePerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TonnesForcePerSquareMeter, UnitTypeId.TonnesForcePerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundsForcePerSquareFoot, UnitTypeId.PoundsForcePerSquareFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.NewtonMeters, UnitTypeId.NewtonMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DekanewtonMeters, UnitTypeId.DekanewtonMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilonewtonMeters, UnitTypeId.KilonewtonMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MeganewtonMeters, UnitTypeId.MeganewtonMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KipFeet, UnitTypeId.KipFeet);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilogramForceMeters, UnitTypeId.KilogramForceMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TonneForceMeters, UnitTypeId.TonneForceMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundForceFeet, UnitTypeId.PoundForceFeet);
            // The flexibility and inverse-force members, from MetersPerKilonewton to InverseKips,
            // are paired with their own ids, so each converts on its own and not through the force
            // pairs above.
            _twoSidedDictionary.Add(RevitDisplayUnitType.MetersPerKilonewton, UnitTypeId.MetersPerKilonewton);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FeetPerKip, UnitTypeId.FeetPerKip);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareMetersPerKilonewton, UnitTypeId.SquareMetersPerKilonewton);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareFeetPerKip, UnitTypeId.SquareFeetPerKip);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicMetersPerKilonewton, UnitTypeId.CubicMetersPerKilonewton);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicFeetPerKip, UnitTypeId.CubicFeetPerKip);
            _twoSidedDictionary.Add(RevitDisplayUnitType.InverseKilonewtons, UnitTypeId.InverseKilonewtons);
            _twoSidedDictionary.Add(RevitDisplayUnitType.InverseKips, UnitTypeId.InverseKips);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FeetOfWater39_2DegreesFahrenheitPer100Feet, UnitTypeId.FeetOfWater39_2DegreesFahrenheitPer100Feet);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FeetOfWater39_2DegreesFahrenheit, UnitTypeId.FeetOfWater39_2DegreesFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PascalSeconds, UnitTypeId.PascalSeconds);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundsMassPerFootSecond, UnitTypeId.PoundsMassPerFootSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Centipoises, UnitTypeId.Centipoises);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FeetPerSecond, UnitTypeId.FeetPerSecond);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KipsPerSquareInch, UnitTypeId.KipsPerSquareInch);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilonewtonsPerCubicMeter, UnitTypeId.KilonewtonsPerCubicMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundsForcePerCubicFoot, UnitTypeId.PoundsForcePerCubicFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KipsPerCubicInch, UnitTypeId.KipsPerCubicInch);
            _twoSidedDictionary.Add(RevitDisplayUnitType.InverseDegreesFahrenheit, UnitTypeId.InverseDegreesFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.InverseDegreesCelsius, UnitTypeId.InverseDegreesCelsius);
            _twoSidedDictionary.Add(RevitDisplayUnitType.NewtonMetersPerMeter, UnitTypeId.NewtonMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.DekanewtonMetersPerMeter, UnitTypeId.DekanewtonMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilonewtonMetersPerMeter, UnitTypeId.KilonewtonMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MeganewtonMetersPerMeter, UnitTypeId.MeganewtonMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KipFeetPerFoot, UnitTypeId.KipFeetPerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilogramForceMetersPerMeter, UnitTypeId.KilogramForceMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TonneForceMetersPerMeter, UnitTypeId.TonneForceMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundForceFeetPerFoot, UnitTypeId.PoundForceFeetPerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundsMassPerFootHour, UnitTypeId.PoundsMassPerFootHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KipsPerInch, UnitTypeId.KipsPerInch);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KipsPerCubicFoot, UnitTypeId.KipsPerCubicFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KipFeetPerDegree, UnitTypeId.KipFeetPerDegree);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilonewtonMetersPerDegree, UnitTypeId.KilonewtonMetersPerDegree);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KipFeetPerDegreePerFoot, UnitTypeId.KipFeetPerDegreePerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilonewtonMetersPerDegreePerMeter, UnitTypeId.KilonewtonMetersPerDegreePerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.WattsPerSquareMeterKelvin, UnitTypeId.WattsPerSquareMeterKelvin);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BritishThermalUnitsPerHourSquareFootDegreeFahrenheit, UnitTypeId.BritishThermalUnitsPerHourSquareFootDegreeFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicFeetPerMinuteSquareFoot, UnitTypeId.CubicFeetPerMinuteSquareFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LitersPerSecondSquareMeter, UnitTypeId.LitersPerSecondSquareMeter);
            // The ratio and rise-over-run members, here and at RiseDividedBy120Inches, OneToRatio
            // and RiseDividedBy10Feet further down, each have their own id. A slope format
            // therefore keeps its own member in both directions instead of folding into
            // SlopeDegrees.
            _twoSidedDictionary.Add(RevitDisplayUnitType.RatioTo10, UnitTypeId.RatioTo10);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RatioTo12, UnitTypeId.RatioTo12);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SlopeDegrees, UnitTypeId.SlopeDegrees);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RiseDividedBy12Inches, UnitTypeId.RiseDividedBy12Inches);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RiseDividedBy1Foot, UnitTypeId.RiseDividedBy1Foot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RiseDividedBy1000Millimeters, UnitTypeId.RiseDividedBy1000Millimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.WattsPerCubicFoot, UnitTypeId.WattsPerCubicFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.WattsPerCubicMeter, UnitTypeId.WattsPerCubicMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BritishThermalUnitsPerHourSquareFoot, UnitTypeId.BritishThermalUnitsPerHourSquareFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BritishThermalUnitsPerHourCubicFoot, UnitTypeId.BritishThermalUnitsPerHourCubicFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.TonsOfRefrigeration, UnitTypeId.TonsOfRefrigeration);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicFeetPerMinuteCubicFoot, UnitTypeId.CubicFeetPerMinuteCubicFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LitersPerSecondCubicMeter, UnitTypeId.LitersPerSecondCubicMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CubicFeetPerMinuteTonOfRefrigeration, UnitTypeId.CubicFeetPerMinuteTonOfRefrigeration);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LitersPerSecondKilowatt, UnitTypeId.LitersPerSecondKilowatt);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareFeetPerTonOfRefrigeration, UnitTypeId.SquareFeetPerTonOfRefrigeration);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareMetersPerKilowatt, UnitTypeId.SquareMetersPerKilowatt);
            // Currency is an ordinary pair looked up like the rest, with no branch of its own in
            // either conversion method.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Currency, UnitTypeId.Currency);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LumensPerWatt, UnitTypeId.LumensPerWatt);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareFeetPer1000BritishThermalUnitsPerHour, UnitTypeId.SquareFeetPer1000BritishThermalUnitsPerHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilonewtonsPerSquareCentimeter, UnitTypeId.KilonewtonsPerSquareCentimeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.NewtonsPerSquareMillimeter, UnitTypeId.NewtonsPerSquareMillimeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilonewtonsPerSquareMillimeter, UnitTypeId.KilonewtonsPerSquareMillimeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RiseDividedBy120Inches, UnitTypeId.RiseDividedBy120Inches);
            _twoSidedDictionary.Add(RevitDisplayUnitType.OneToRatio, UnitTypeId.OneToRatio);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RiseDividedBy10Feet, UnitTypeId.RiseDividedBy10Feet);
            _twoSidedDictionary.Add(RevitDisplayUnitType.HourSquareFootDegreesFahrenheitPerBritishThermalUnit, UnitTypeId.HourSquareFootDegreesFahrenheitPerBritishThermalUnit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareMeterKelvinsPerWatt, UnitTypeId.SquareMeterKelvinsPerWatt);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BritishThermalUnitsPerDegreeFahrenheit, UnitTypeId.BritishThermalUnitsPerDegreeFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.JoulesPerKelvin, UnitTypeId.JoulesPerKelvin);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilojoulesPerKelvin, UnitTypeId.KilojoulesPerKelvin);
            // The mass pairs Kilograms, Tonnes and PoundsMass, and UsTonnesMass further down, are
            // separate from the force pairs such as TonnesForce and UsTonnesForce. A mass id
            // therefore converts to a mass member, not a force member.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Kilograms, UnitTypeId.Kilograms);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Tonnes, UnitTypeId.Tonnes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundsMass, UnitTypeId.PoundsMass);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MetersPerSecondSquared, UnitTypeId.MetersPerSecondSquared);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilometersPerSecondSquared, UnitTypeId.KilometersPerSecondSquared);
            _twoSidedDictionary.Add(RevitDisplayUnitType.InchesPerSecondSquared, UnitTypeId.InchesPerSecondSquared);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FeetPerSecondSquared, UnitTypeId.FeetPerSecondSquared);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MilesPerSecondSquared, UnitTypeId.MilesPerSecondSquared);
            // The fourth- and sixth-power units each have one pair per length unit, so the feet,
            // inches, millimeters, centimeters and meters variants all map separately.
            _twoSidedDictionary.Add(RevitDisplayUnitType.FeetToTheFourthPower, UnitTypeId.FeetToTheFourthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.InchesToTheFourthPower, UnitTypeId.InchesToTheFourthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MillimetersToTheFourthPower, UnitTypeId.MillimetersToTheFourthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CentimetersToTheFourthPower, UnitTypeId.CentimetersToTheFourthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MetersToTheFourthPower, UnitTypeId.MetersToTheFourthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.FeetToTheSixthPower, UnitTypeId.FeetToTheSixthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.InchesToTheSixthPower, UnitTypeId.InchesToTheSixthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MillimetersToTheSixthPower, UnitTypeId.MillimetersToTheSixthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CentimetersToTheSixthPower, UnitTypeId.CentimetersToTheSixthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MetersToTheSixthPower, UnitTypeId.MetersToTheSixthPower);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareFeetPerFoot, UnitTypeId.SquareFeetPerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareInchesPerFoot, UnitTypeId.SquareInchesPerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareMillimetersPerMeter, UnitTypeId.SquareMillimetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareCentimetersPerMeter, UnitTypeId.SquareCentimetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.SquareMetersPerMeter, UnitTypeId.SquareMetersPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilogramsPerMeter, UnitTypeId.KilogramsPerMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundsMassPerFoot, UnitTypeId.PoundsMassPerFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Radians, UnitTypeId.Radians);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Gradians, UnitTypeId.Gradians);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RadiansPerSecond, UnitTypeId.RadiansPerSecond);
            // Milliseconds, Seconds, Minutes and Hours are plain time pairs, separate from the
            // rate members such as RadiansPerSecond and KilometersPerHour.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Milliseconds, UnitTypeId.Milliseconds);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Seconds, UnitTypeId.Seconds);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Minutes, UnitTypeId.Minutes);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Hours, UnitTypeId.Hours);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilometersPerHour, UnitTypeId.KilometersPerHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MilesPerHour, UnitTypeId.MilesPerHour);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Kilojoules, UnitTypeId.Kilojoules);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KilogramsPerSquareMeter, UnitTypeId.KilogramsPerSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PoundsMassPerSquareFoot, UnitTypeId.PoundsMassPerSquareFoot);
            _twoSidedDictionary.Add(RevitDisplayUnitType.WattsPerMeterKelvin, UnitTypeId.WattsPerMeterKelvin);
            _twoSidedDictionary.Add(RevitDisplayUnitType.JoulesPerGramDegreeCelsius, UnitTypeId.JoulesPerGramDegreeCelsius);
            _twoSidedDictionary.Add(RevitDisplayUnitType.JoulesPerGram, UnitTypeId.JoulesPerGram);
            _twoSidedDictionary.Add(RevitDisplayUnitType.NanogramsPerPascalSecondSquareMeter, UnitTypeId.NanogramsPerPascalSecondSquareMeter);
            _twoSidedDictionary.Add(RevitDisplayUnitType.OhmMeters, UnitTypeId.OhmMeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BritishThermalUnitsPerHourFootDegreeFahrenheit, UnitTypeId.BritishThermalUnitsPerHourFootDegreeFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BritishThermalUnitsPerPoundDegreeFahrenheit, UnitTypeId.BritishThermalUnitsPerPoundDegreeFahrenheit);
            _twoSidedDictionary.Add(RevitDisplayUnitType.BritishThermalUnitsPerPound, UnitTypeId.BritishThermalUnitsPerPound);
            _twoSidedDictionary.Add(RevitDisplayUnitType.GrainsPerHourSquareFootInchMercury, UnitTypeId.GrainsPerHourSquareFootInchMercury);
            _twoSidedDictionary.Add(RevitDisplayUnitType.PerMille, UnitTypeId.PerMille);
            _twoSidedDictionary.Add(RevitDisplayUnitType.Decimeters, UnitTypeId.Decimeters);
            _twoSidedDictionary.Add(RevitDisplayUnitType.JoulesPerKilogramDegreeCelsius, UnitTypeId.JoulesPerKilogramDegreeCelsius);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MicrometersPerMeterDegreeCelsius, UnitTypeId.MicrometersPerMeterDegreeCelsius);
            _twoSidedDictionary.Add(RevitDisplayUnitType.MicroinchesPerInchDegreeFahrenheit, UnitTypeId.MicroinchesPerInchDegreeFahrenheit);
            // UsTonnesMass and UsTonnesForce are two members with two ids, so
            // ToRevitDisplayUnitType can tell a US ton of mass from a US ton of force.
            _twoSidedDictionary.Add(RevitDisplayUnitType.UsTonnesMass, UnitTypeId.UsTonnesMass);
            _twoSidedDictionary.Add(RevitDisplayUnitType.UsTonnesForce, UnitTypeId.UsTonnesForce);
            _twoSidedDictionary.Add(RevitDisplayUnitType.LitersPerMinute, UnitTypeId.LitersPerMinute);
            // These are the interval pairs for the four temperature scales;
            // UnitTypeId.FahrenheitInterval converts back to FahrenheitInterval, and
            // UnitTypeId.Fahrenheit converts back to Fahrenheit.
            _twoSidedDictionary.Add(RevitDisplayUnitType.FahrenheitInterval, UnitTypeId.FahrenheitInterval);
            _twoSidedDictionary.Add(RevitDisplayUnitType.CelsiusInterval, UnitTypeId.CelsiusInterval);
            _twoSidedDictionary.Add(RevitDisplayUnitType.KelvinInterval, UnitTypeId.KelvinInterval);
            _twoSidedDictionary.Add(RevitDisplayUnitType.RankineInterval, UnitTypeId.RankineInterval);
            // Custom is the last pair and maps through the table to UnitTypeId.Custom. It is a
            // different member from Watts_Custom, which has no pair and is handled in
            // ToUnitTypeId. Pairs added after this line are still in place before the first
            // conversion, because the constructor fills the table once before Instance returns it.
            _twoSidedDictionary.Add(RevitDisplayUnitType.Custom, UnitTypeId.Custom);
        }
    }
}
