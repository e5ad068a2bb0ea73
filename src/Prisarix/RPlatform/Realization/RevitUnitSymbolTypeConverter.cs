/*
 * Converts between the program's RevitUnitSymbolType enum and Revit's ForgeTypeId symbol
 * identifiers in both directions, using one shared lookup table. A single instance is built lazily
 * on the first read of Instance. Its constructor fills a TwoSidedDictionary with one pair per
 * supported symbol. Both public methods read that same table, one keyed by enum value and one
 * keyed by ForgeTypeId. The table is only filled during construction, so callers need no set-up
 * step and the mapping stays as built once Instance has been read.
 */
using System;
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization
{
  /// <summary>
  /// Sealed class with a private constructor, so the lazily created object behind Instance is the
  /// only one that exists. Conversions in either direction always consult the same table.
  /// </summary>
  internal sealed class RevitUnitSymbolTypeConverter
  {
    /// <summary>
    /// Holds every enum/ForgeTypeId pair and serves lookups from either side. Its only Add calls
    /// are in FillDictionary, which runs during construction. Both the enum member and the
    /// ForgeTypeId of each pair act as lookup keys. Keep each one on a single pair, otherwise one
    /// of the two directions has more than one answer.
    /// </summary>
    private readonly TwoSidedDictionary<RevitUnitSymbolType, ForgeTypeId> _twoSidedDictionary = new TwoSidedDictionary<RevitUnitSymbolType, ForgeTypeId>();

    /// <summary>
    /// Private so that instances can only come from the Lazy factory in _instance. The table
    /// therefore has to be built here, before the object is handed to any caller.
    /// </summary>
    private RevitUnitSymbolTypeConverter()
    {
      // Fills the table before the constructor returns. Lazy publishes the object only after this
      // finishes, so no caller sees a half-filled table. If FillDictionary throws, Lazy's default
      // thread-safe mode caches that exception and every later Instance read rethrows it.
      FillDictionary();
    }

    /// <summary>
    /// The first read runs the constructor and fills the whole table; later reads return the same
    /// object. Code that calls the converters never builds the table itself.
    /// </summary>
    public static RevitUnitSymbolTypeConverter Instance => _instance.Value;

    /// <summary>
    /// Enum-to-id direction. There is no null check because RevitUnitSymbolType is a value type. A
    /// value cast from an integer outside the pairs added in FillDictionary still reaches Get with
    /// no pair, and Get decides what happens then. For example, SquareFootCaret2 returns
    /// SymbolTypeId.FtCaret2.
    /// </summary>
    public ForgeTypeId ToSymbolTypeId(RevitUnitSymbolType revitUnitSymbolType)
    {
      return _twoSidedDictionary.Get(revitUnitSymbolType);
    }

    /// <summary>
    /// Id-to-enum direction, the inverse of ToSymbolTypeId for every pair in the table. For
    /// example, SymbolTypeId.Cfm yields CubicFeetPerMinute, while SymbolTypeId.FtSup3PerMin yields
    /// CubicFootPerMinute.
    /// </summary>
    public RevitUnitSymbolType ToRevitUnitSymbolType(ForgeTypeId forgeTypeId)
    {
      // ForgeTypeId is a reference type, so the argument is checked before it can be used as a
      // dictionary key. nameof passes "forgeTypeId" as the parameter name to the guard.
      Guard.ThrowIf.Argument.IsNull(forgeTypeId, nameof(forgeTypeId));
      // The match depends on how the dictionary compares ForgeTypeId keys. An id with no pair here
      // comes back from Get with no enum answer, and Get's own behaviour decides the outcome.
      return _twoSidedDictionary.Get(forgeTypeId);
    }

    /// <summary>
    /// One Add per supported symbol, called only from the constructor. To make a new
    /// RevitUnitSymbolType member convertible, add its pair here; both directions then work with no
    /// other change. Several quantities have more than one enum member, each paired with its own
    /// symbol id, such as upper and lowercase spellings or superscript and caret exponents. Keep
    /// these as separate lines rather than folding them together.
    /// </summary>
    private void FillDictionary()
    {
      // NoSymbol is paired with a newly constructed ForgeTypeId rather than a SymbolTypeId member.
      // The reverse direction returns NoSymbol only for an id the dictionary treats as equal to
      // this instance.
      _twoSidedDictionary.Add(RevitUnitSymbolType.NoSymbol, new ForgeTypeId());
      // Length symbols. Feet, FootSingleQuote and LowercaseFoot are three members paired with Lf,
      // FootSingleQuote and Ft respectively. InchDoubleQuote and LowercaseInch likewise keep
      // separate ids.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Meter, SymbolTypeId.Meter);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Centimeter, SymbolTypeId.Cm);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Millimeter, SymbolTypeId.Mm);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Feet, SymbolTypeId.Lf);
      _twoSidedDictionary.Add(RevitUnitSymbolType.FootSingleQuote, SymbolTypeId.FootSingleQuote);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseFoot, SymbolTypeId.Ft);
      _twoSidedDictionary.Add(RevitUnitSymbolType.InchDoubleQuote, SymbolTypeId.InchDoubleQuote);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseInch, SymbolTypeId.In);
      // Acre and Hectare are paired with Acres and Hectare. CubicYard is paired with Cy.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Acre, SymbolTypeId.Acres);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Hectare, SymbolTypeId.Hectare);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicYard, SymbolTypeId.Cy);
      // Area symbols come in three forms. SquareFoot goes to Sf, SquareFootSuperscript2 to FtSup2
      // and SquareFootCaret2 to FtCaret2. Converting FtSup2 back therefore yields
      // SquareFootSuperscript2, not SquareFoot.
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareFoot, SymbolTypeId.Sf);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareFootSuperscript2, SymbolTypeId.FtSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareFootCaret2, SymbolTypeId.FtCaret2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareMeter, SymbolTypeId.MSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareMeterCaret2, SymbolTypeId.MCaret2);
      // Cubic foot and cubic meter follow the same pattern as the area members above. Each plain,
      // superscript and caret member is paired with its own id.
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicFoot, SymbolTypeId.Cf);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicFootSuperscript3, SymbolTypeId.FtSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicFootCaret3, SymbolTypeId.FtCaret3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicMeter, SymbolTypeId.MSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicMeterCaret3, SymbolTypeId.MCaret3);
      // DegreeAngle and Percent are standalone symbols with one member each.
      _twoSidedDictionary.Add(RevitUnitSymbolType.DegreeAngle, SymbolTypeId.Degree);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Percent, SymbolTypeId.Percent);
      // The smaller metric and imperial area and volume units alternate Sup and Caret pairs, one
      // enum member for each written form.
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareInchSuperscript2, SymbolTypeId.InSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareInchCaret2, SymbolTypeId.InCaret2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareCentimeter, SymbolTypeId.CmSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareCentimeterCaret2, SymbolTypeId.CmCaret2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareMillimeter, SymbolTypeId.MmSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareMillimeterCaret2, SymbolTypeId.MmCaret2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicInchSuperscript3, SymbolTypeId.InSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicInchCaret3, SymbolTypeId.InCaret3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicCentimeter, SymbolTypeId.CmSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicCentimeterCaret3, SymbolTypeId.CmCaret3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicMillimeter, SymbolTypeId.MmSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicMillimeterCaret3, SymbolTypeId.MmCaret3);
      // Liter is paired with Liter, and USGallon with Gal.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Liter, SymbolTypeId.Liter);
      _twoSidedDictionary.Add(RevitUnitSymbolType.USGallon, SymbolTypeId.Gal);
      // Density. PoundMassPerCubicFoot (LbMassPerFtSup3) and LowercasePoundmassPerCubicFoot
      // (LbmPerFtSup3) are two members with two ids. The per-cubic-inch lines that follow repeat
      // this split.
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilogramPerCubicMeter, SymbolTypeId.KgPerMSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.PoundMassPerCubicFoot, SymbolTypeId.LbMassPerFtSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercasePoundmassPerCubicFoot, SymbolTypeId.LbmPerFtSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.PoundMassPerCubicInch, SymbolTypeId.LbMassPerInSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercasePoundmassPerCubicInch, SymbolTypeId.LbmPerInSup3);
      // Energy symbols. BtuTh is paired with Therm, the id named on this side.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Btu, SymbolTypeId.Btu);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Calorie, SymbolTypeId.Cal);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kilocalorie, SymbolTypeId.Kcal);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Joule, SymbolTypeId.Joule);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kilowatthour, SymbolTypeId.KWh);
      _twoSidedDictionary.Add(RevitUnitSymbolType.BtuTh, SymbolTypeId.Therm);
      // The first of the per-100-feet and per-meter pressure symbols.
      _twoSidedDictionary.Add(RevitUnitSymbolType.InchOfWaterPer100Feet, SymbolTypeId.InDashWgPer100ft);
      _twoSidedDictionary.Add(RevitUnitSymbolType.PascalPerMeter, SymbolTypeId.PaPerM);
      // Power symbols, including the heat-rate members paired with BtuPerS, BtuPerH, CalPerS and
      // KcalPerS.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Watt, SymbolTypeId.Watt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kilowatt, SymbolTypeId.KW);
      _twoSidedDictionary.Add(RevitUnitSymbolType.BtuPerSecond, SymbolTypeId.BtuPerS);
      _twoSidedDictionary.Add(RevitUnitSymbolType.BtuPerHour, SymbolTypeId.BtuPerH);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CaloriePerSecond, SymbolTypeId.CalPerS);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kilocalorie_per_second, SymbolTypeId.KcalPerS);
      _twoSidedDictionary.Add(RevitUnitSymbolType.WattPerSquareFoot, SymbolTypeId.WPerFtSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.WattPerSquareMeter, SymbolTypeId.WPerMSup2);
      // Pressure symbols. The psi family that follows has four separate members: Psi,
      // LbForcePerSquareInch, PoundForceGagePerSquareInch and PoundForceAbsPerSquareInch. They are
      // paired with Psi, LbForcePerInSup2, Psig and LbfPerInSup2 in turn, so none of them maps
      // back to another.
      _twoSidedDictionary.Add(RevitUnitSymbolType.InchOfWater, SymbolTypeId.InDashWg);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Pascal, SymbolTypeId.Pa);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kilopascal, SymbolTypeId.KPa);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Megapascal, SymbolTypeId.MPa);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Psi, SymbolTypeId.Psi);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LbForcePerSquareInch, SymbolTypeId.LbForcePerInSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.PoundForceGagePerSquareInch, SymbolTypeId.Psig);
      _twoSidedDictionary.Add(RevitUnitSymbolType.PoundForceAbsPerSquareInch, SymbolTypeId.Psia);
      _twoSidedDictionary.Add(RevitUnitSymbolType.PoundForcePerSquareInch, SymbolTypeId.LbfPerInSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.InchOfMercury, SymbolTypeId.InHg);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MillimeterOfMercury, SymbolTypeId.MmHg);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Atmosphere, SymbolTypeId.Atm);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Bar, SymbolTypeId.Bar);
      // Temperature symbols, one member per scale.
      _twoSidedDictionary.Add(RevitUnitSymbolType.DegreeFahrenheit, SymbolTypeId.DegreeF);
      _twoSidedDictionary.Add(RevitUnitSymbolType.DegreeCelsius, SymbolTypeId.DegreeC);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kelvin, SymbolTypeId.Kelvin);
      _twoSidedDictionary.Add(RevitUnitSymbolType.DegreeRankine, SymbolTypeId.DegreeR);
      // Velocity. FeetPerMinute goes to FtPerMin and LowercaseFeetPerMinute to Fpm, so the two
      // spellings round-trip separately.
      _twoSidedDictionary.Add(RevitUnitSymbolType.FeetPerMinute, SymbolTypeId.FtPerMin);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseFeetPerMinute, SymbolTypeId.Fpm);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MetersPerSecond, SymbolTypeId.MPerS);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CentimetersPerMinute, SymbolTypeId.CmPerMin);
      // The flow members have near-identical names that are easy to swap. CubicFootPerMinute pairs
      // with FtSup3PerMin, while CubicFeetPerMinute pairs with Cfm. The per-second and per-hour
      // cubic meter lines follow the same singular/plural split (MSup3PerS versus Cms, MSup3PerH
      // versus Cmh).
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicFootPerMinute, SymbolTypeId.FtSup3PerMin);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicFeetPerMinute, SymbolTypeId.Cfm);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LitersPerSecond, SymbolTypeId.LPerS);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseLitersPerSecond, SymbolTypeId.Lps);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicMeterPerSecond, SymbolTypeId.MSup3PerS);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicMetersPerSecond, SymbolTypeId.Cms);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicMeterPerHour, SymbolTypeId.MSup3PerH);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicMetersPerHour, SymbolTypeId.Cmh);
      // Gallon flow comes in three spellings per time unit: GalPerMin, Gpm and Usgpm, then
      // GalPerH, Gph and Usgph.
      _twoSidedDictionary.Add(RevitUnitSymbolType.GallonsPerMinute, SymbolTypeId.GalPerMin);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseGallonsPerMinute, SymbolTypeId.Gpm);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UsGallonsPerMinute, SymbolTypeId.Usgpm);
      _twoSidedDictionary.Add(RevitUnitSymbolType.GallonsPerHour, SymbolTypeId.GalPerH);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseGallonsPerHour, SymbolTypeId.Gph);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UsGallonsPerHour, SymbolTypeId.Usgph);
      // Electrical current, voltage and frequency symbols. Hertz and CyclesPerSecond are distinct
      // members with ids Hz and Cps.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Ampere, SymbolTypeId.Ampere);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kiloampere, SymbolTypeId.KA);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Milliampere, SymbolTypeId.MA);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Volt, SymbolTypeId.Volt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kilovolt, SymbolTypeId.KV);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Millivolt, SymbolTypeId.MV);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Hertz, SymbolTypeId.Hz);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CyclesPerSecond, SymbolTypeId.Cps);
      // Lighting symbols. Lambert pairs with FL and LowercaseLambert with FlLowercase, so case is
      // kept by using separate ids.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Lux, SymbolTypeId.Lx);
      _twoSidedDictionary.Add(RevitUnitSymbolType.FootCandle, SymbolTypeId.Fc);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseFootCandle, SymbolTypeId.Ftc);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Lambert, SymbolTypeId.FL);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseLambert, SymbolTypeId.FlLowercase);
      _twoSidedDictionary.Add(RevitUnitSymbolType.FootLambert, SymbolTypeId.FtL);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CandelaPerSquareMeter, SymbolTypeId.CdPerMSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Candela, SymbolTypeId.Cd);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Lumen, SymbolTypeId.Lm);
      // Apparent power and horsepower.
      _twoSidedDictionary.Add(RevitUnitSymbolType.VoltAmpere, SymbolTypeId.VA);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilovoltAmpere, SymbolTypeId.KVA);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Horsepower, SymbolTypeId.Hp);
      // Force symbols. UpperCaseLbForce (LbForce) and LowercaseLbForce (Lbf) are separate members,
      // a split that recurs in the per-length, per-area and moment groups below.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Newton, SymbolTypeId.Newton);
      _twoSidedDictionary.Add(RevitUnitSymbolType.DecanewtonDaN, SymbolTypeId.DaN);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kilonewton, SymbolTypeId.KN);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Meganewton, SymbolTypeId.MN);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kip, SymbolTypeId.Kip);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilogramForce, SymbolTypeId.Kgf);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MetricTonForce, SymbolTypeId.Tf);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UpperCaseLbForce, SymbolTypeId.LbForce);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseLbForce, SymbolTypeId.Lbf);
      // Linear force symbols, in the same metric-then-imperial order as the force lines above.
      _twoSidedDictionary.Add(RevitUnitSymbolType.NewtonPerMeter, SymbolTypeId.NPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.DecanewtonPerMeterDaNPerM, SymbolTypeId.DaNPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilonewtonPerMeter, SymbolTypeId.KNPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MeganewtonPerMeter, SymbolTypeId.MNPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KipPerFoot, SymbolTypeId.KipPerFt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilogramForcePerMeter, SymbolTypeId.KgfPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MetricTonForcePerMeter, SymbolTypeId.TfPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UpperCaseLbForcePerFoot, SymbolTypeId.LbForcePerFt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseLbForcePerFoot, SymbolTypeId.LbfPerFt);
      // Area force symbols. Kilopound_per_square_foot (Ksf) and KipPerSquareFoot (KipPerFtSup2)
      // are separate members, as are Poundforce_per_square_foot (Psf) and the two LbForce/Lbf
      // per-square-foot members.
      _twoSidedDictionary.Add(RevitUnitSymbolType.NewtonPerSquareMeter, SymbolTypeId.NPerMSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.DecanewtonPerSquareMeterDaNPerMSup2, SymbolTypeId.DaNPerMSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilonewtonPerSquareMeter, SymbolTypeId.KNPerMSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MeganewtonPerSquareMeter, SymbolTypeId.MNPerMSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kilopound_per_square_foot, SymbolTypeId.Ksf);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KipPerSquareFoot, SymbolTypeId.KipPerFtSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilogramForcePerSquareMeter, SymbolTypeId.KgfPerMSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MetricTonForcePerSquareMeter, SymbolTypeId.TfPerMSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Poundforce_per_square_foot, SymbolTypeId.Psf);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UpperCaseLbForcePerSquareFoot, SymbolTypeId.LbForcePerFtSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseLbForcePerSquareFoot, SymbolTypeId.LbfPerFtSup2);
      // Moment symbols. The Dash in each id name goes with a product of units in the enum name,
      // for example KilonewtonMeter with KNDashM.
      _twoSidedDictionary.Add(RevitUnitSymbolType.NewtonMeter, SymbolTypeId.NDashM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.DecanewtonMeterDaNDashM, SymbolTypeId.DaNDashM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilonewtonMeter, SymbolTypeId.KNDashM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MeganewtonMeter, SymbolTypeId.MNDashM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KipFoot, SymbolTypeId.KipDashFt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilogramForceMeter, SymbolTypeId.KgfDashM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MetricTonForceMeter, SymbolTypeId.TfDashM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UpperCaseLbForceFoot, SymbolTypeId.LbForceDashFt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseLbForceFoot, SymbolTypeId.LbfDashFt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MeterPerKilonewton, SymbolTypeId.MPerKN);
      _twoSidedDictionary.Add(RevitUnitSymbolType.FootPerKip, SymbolTypeId.FtPerKip);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareMeterPerKilonewton, SymbolTypeId.MSup2PerKN);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareFootPerKip, SymbolTypeId.FtSup2PerKip);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MeterToTheFourthPowerPerKilonewton, SymbolTypeId.MSup3PerKN);
      _twoSidedDictionary.Add(RevitUnitSymbolType.FootToTheFourthPowerPerKip, SymbolTypeId.FtSup3PerKip);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareMeterPerKilonewtonPerSecond, SymbolTypeId.InvKN);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareFootPerKipPerSecond, SymbolTypeId.InvKip);
      // Water head per length and water head each have three members. Those with no case prefix
      // pair with the H2O ids, Lowercase ones with the OfWater ids, and UpperCase ones with the
      // FeetOfWater ids.
      _twoSidedDictionary.Add(RevitUnitSymbolType.FeetOfWaterPer100Feet, SymbolTypeId.FtH2OPer100ft);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseFeetOfWaterPer100Feet, SymbolTypeId.FtOfWaterPer100ft);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UpperCaseFeetOfWaterPer100Feet, SymbolTypeId.FeetOfWaterPer100ft);
      _twoSidedDictionary.Add(RevitUnitSymbolType.FootOfWater, SymbolTypeId.FtH2O);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseFootOfWater, SymbolTypeId.FtOfWater);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UpperCaseFootOfWater, SymbolTypeId.FeetOfWater);
      // Dynamic viscosity symbols, again with separate LbMass and Lbm members.
      _twoSidedDictionary.Add(RevitUnitSymbolType.PascalSecond, SymbolTypeId.PaDashS);
      _twoSidedDictionary.Add(RevitUnitSymbolType.PoundMassPerFootSecond, SymbolTypeId.LbMassPerFtDashS);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercasePoundmassPerFootSecond, SymbolTypeId.LbmPerFtDashS);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Centipoise, SymbolTypeId.CP);
      // LowercaseFootPerSecond (FtPerS) and LowercaseFeetPerSecond (Fps) are distinct members
      // despite similar names.
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseFootPerSecond, SymbolTypeId.FtPerS);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseFeetPerSecond, SymbolTypeId.Fps);
      // LowercaseKips_per_square_inch pairs with Ksi and KipPerSquareInch with KipPerInSup2, then
      // the unit-weight symbols follow.
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseKips_per_square_inch, SymbolTypeId.Ksi);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KipPerSquareInch, SymbolTypeId.KipPerInSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilonewtonPerCubicMeter, SymbolTypeId.KNPerMSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.PoundForcePerCubicFoot, SymbolTypeId.LbForcePerFtSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseLbForcePerCubicFoot, SymbolTypeId.LbfPerFtSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KipPerCubicInch, SymbolTypeId.KipPerInSup3);
      // Inverse temperature symbols, one per scale.
      _twoSidedDictionary.Add(RevitUnitSymbolType.InversedegreeFahrenheit, SymbolTypeId.InvDegreeF);
      _twoSidedDictionary.Add(RevitUnitSymbolType.InversedegreeCelsius, SymbolTypeId.InvDegreeC);
      // Moment per length symbols, following the moment group's metric-then-imperial order and its
      // UpperCase/Lowercase split.
      _twoSidedDictionary.Add(RevitUnitSymbolType.NewtonMeterPerMeter, SymbolTypeId.NDashMPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.DecanewtonMeterPerMeter, SymbolTypeId.DaNDashMPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilonewtonMeterPerMeter, SymbolTypeId.KNDashMPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MeganewtonMeterPerMeter, SymbolTypeId.MNDashMPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KipFootPerFoot, SymbolTypeId.KipDashFtPerFt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilogramForceMeterPerMeter, SymbolTypeId.KgfDashMPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MetricTonForceMeterPerMeter, SymbolTypeId.TfDashMPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UpperCaseLbForceFootPerFoot, SymbolTypeId.LbForceDashFtPerFt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseLbForceFootPerFoot, SymbolTypeId.LbfDashFtPerFt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.PoundMassPerFootHour, SymbolTypeId.LbMassPerFtDashH);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercasePoundmassPerFootHour, SymbolTypeId.LbmPerFtDashH);
      // Kip-based stiffness symbols per inch, per cubic foot and per degree.
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilopoundPerInch, SymbolTypeId.KipPerIn);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KipPerCubicFoot, SymbolTypeId.KipPerFtSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilopoundFootPerDegree, SymbolTypeId.KipDashFtPerDegree);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilonewtonMeterPerDegree, SymbolTypeId.KNDashMPerDegree);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilopoundFootPerDegreePerFoot, SymbolTypeId.KipDashFtPerDegreePerFt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilonewtonMeterPerDegreePerMeter, SymbolTypeId.KNDashMPerDegreePerM);
      // Heat transfer and air flow per area symbols. The CubicFoot/CubicFeet and
      // LitersPerSecond/LiterPerSecond member pairs map to different ids, as in the flow group.
      _twoSidedDictionary.Add(RevitUnitSymbolType.WattPerSquareMeterTimesKelvin, SymbolTypeId.WPerMSup2K);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Btu_per_hour_square_foot_degreee_Fahrenheit, SymbolTypeId.BtuPerHFtSup2DegreeF);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicFootPerMinutePerSquareFoot, SymbolTypeId.CfmPerFtSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicFeetPerMinutePerSquareFoot, SymbolTypeId.CfmPerSf);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LitersPerSecondSquareMeters, SymbolTypeId.LpsPerMSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LiterPerSecondSquareMeters, SymbolTypeId.LPerSMSup2);
      // Ratio and slope members. Colon10 and Colon12 keep their own names on both sides, and Slope
      // pairs with SlopeDegree.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Colon10, SymbolTypeId.Colon10);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Colon12, SymbolTypeId.Colon12);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Slope, SymbolTypeId.SlopeDegree);
      // Heat density and cooling-load symbols. Ton is the base for the CfmPerTon, FtSup2PerTon and
      // SfPerTon pairs below.
      _twoSidedDictionary.Add(RevitUnitSymbolType.WattPerCubicFoot, SymbolTypeId.WPerFtSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.WattPerCubicMeter, SymbolTypeId.WPerMSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Btu_per_hour_square_foot, SymbolTypeId.BtuPerHFtSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Btu_per_hour_cubic_foot, SymbolTypeId.BtuPerHFtSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Ton, SymbolTypeId.Ton);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicFootPerMinutePerCubicFoot, SymbolTypeId.CfmPerFtSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicFeetPerMinutePerCubicFoot, SymbolTypeId.CfmPerCf);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LiterPerSecondCubicMeters, SymbolTypeId.LPerSMSup3);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CubicFootPerMinutePerTon, SymbolTypeId.CfmPerTon);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LiterPerSecondKiloWatt, SymbolTypeId.LPerSKw);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareFootPerTon, SymbolTypeId.FtSup2PerTon);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseSquareFootPerTon, SymbolTypeId.SfPerTon);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareMeterPerKilowatt, SymbolTypeId.MSup2PerKw);
      // Currency symbols. EUR_EuroSuffix and EUR_EuroPrefix are two members with two ids, so the
      // reverse lookup keeps the placement of the euro sign.
      _twoSidedDictionary.Add(RevitUnitSymbolType.US_Dollar, SymbolTypeId.UsDollar);
      _twoSidedDictionary.Add(RevitUnitSymbolType.EUR_EuroSuffix, SymbolTypeId.EuroSuffix);
      _twoSidedDictionary.Add(RevitUnitSymbolType.EUR_EuroPrefix, SymbolTypeId.EuroPrefix);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UK_Pound, SymbolTypeId.UkPound);
      _twoSidedDictionary.Add(RevitUnitSymbolType.JPY_Yen, SymbolTypeId.Yen);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CHINESE_HONG_KONG_Dollar, SymbolTypeId.ChineseHongKongDollar);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Korean_Won, SymbolTypeId.Won);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Israeli_Shekel, SymbolTypeId.Shekel);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Vietnamese_Dong, SymbolTypeId.Dong);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Czech_Baht, SymbolTypeId.Baht);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Czech_Krone, SymbolTypeId.Krone);
      // LuminousEfficacy is paired with LmPerW. The _TC members that follow are separate from the
      // Sf-based members above them.
      _twoSidedDictionary.Add(RevitUnitSymbolType.LuminousEfficacy, SymbolTypeId.LmPerW);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareFootPerThousandBtuPerHour, SymbolTypeId.SfPerMbh);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareFootHourPerThousandBtu, SymbolTypeId.SfHPerKbtu);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareFootPerThousandBtuPerHour_TC, SymbolTypeId.FtSup2PerMbh);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareFootHourPerThousandBtu_TC, SymbolTypeId.FtSup2HPerKbtu);
      // Stress symbols per square centimeter and square millimeter.
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilonewtonPerSquareCentimeter, SymbolTypeId.KNPerCmSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.NewtonPerSquareMillimeter, SymbolTypeId.NPerMmSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilonewtonPerSquareMillimeter, SymbolTypeId.KNPerMmSup2);
      // LeadingOneColon is paired with OneColon.
      _twoSidedDictionary.Add(RevitUnitSymbolType.LeadingOneColon, SymbolTypeId.OneColon);
      // Thermal resistance and heat capacity symbols.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Degree_Fahrenheit_Hour_Square_Foot_per_Btu, SymbolTypeId.HFtSup2DegreeFPerBtu);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareMeterTimesKelvinPerWatt, SymbolTypeId.MSup2KPerW);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Btu_per_degree_fahrenheit, SymbolTypeId.BtuPerDegreeF);
      _twoSidedDictionary.Add(RevitUnitSymbolType.JoulePerKelvin, SymbolTypeId.JPerK);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilojoulePerKelvin, SymbolTypeId.KJPerK);
      // Mass symbols, again with UpperCaseLbMass (LbMass) and LowercaseLbMass (Lbm) as distinct
      // members.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kilogram, SymbolTypeId.Kg);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MetricTonMass, SymbolTypeId.Tonne);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UpperCaseLbMass, SymbolTypeId.LbMass);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseLbMass, SymbolTypeId.Lbm);
      // Acceleration symbols, one member per length unit.
      _twoSidedDictionary.Add(RevitUnitSymbolType.MetersPerSecondSquared, SymbolTypeId.MPerSSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilometersPerSecondSquared, SymbolTypeId.KmPerSSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.InchesPerSecondSquared, SymbolTypeId.InPerSSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.FeetPerSecondSquared, SymbolTypeId.FtPerSSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MilesPerSecondSquared, SymbolTypeId.MiPerSSup2);
      // Fourth-power and sixth-power symbols, listed foot, inch, millimeter, centimeter, meter in
      // both groups.
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareFootToTheFourthPower, SymbolTypeId.FtSup4);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareInchToTheFourthPower, SymbolTypeId.InSup4);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareMillimeterToTheFourthPower, SymbolTypeId.MmSup4);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareCentimeterToTheFourthPower, SymbolTypeId.CmSup4);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareMeterToTheFourthPower, SymbolTypeId.MSup4);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareFootToTheSixthPower, SymbolTypeId.FtSup6);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareInchToTheSixthPower, SymbolTypeId.InSup6);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareMillimeterToTheSixthPower, SymbolTypeId.MmSup6);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareCentimeterToTheSixthPower, SymbolTypeId.CmSup6);
      _twoSidedDictionary.Add(RevitUnitSymbolType.SquareMeterToTheSixthPower, SymbolTypeId.MSup6);
      _twoSidedDictionary.Add(RevitUnitSymbolType.FootPerFoot, SymbolTypeId.FtSup2PerFt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.InchPerFoot, SymbolTypeId.InSup2PerFt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MillimeterPerMeter, SymbolTypeId.MmSup2PerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.CentimeterPerMeter, SymbolTypeId.CmSup2PerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MeterPerMeter, SymbolTypeId.MSup2PerM);
      // Mass per length, with the PoundMass/Poundmass split.
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilogramPerMeter, SymbolTypeId.KgPerM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.PoundMassPerFoot, SymbolTypeId.LbMassPerFt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercasePoundmassPerFoot, SymbolTypeId.LbmPerFt);
      // Angle and angular velocity symbols.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Radian, SymbolTypeId.Rad);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Grad, SymbolTypeId.Grad);
      _twoSidedDictionary.Add(RevitUnitSymbolType.RadianPerSecond, SymbolTypeId.RadPerS);
      // Time symbols. Seconds, Minutes and Hours pair with Second, Min and Hour.
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseMilliseconds, SymbolTypeId.Ms);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Seconds, SymbolTypeId.Second);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Minutes, SymbolTypeId.Min);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Hours, SymbolTypeId.Hour);
      // Speed per hour, energy and mass per area symbols.
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilometerPerHour, SymbolTypeId.KmPerH);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MilesPerHour, SymbolTypeId.Mph);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Kilojoule, SymbolTypeId.KJ);
      _twoSidedDictionary.Add(RevitUnitSymbolType.KilogramPerSquareMeter, SymbolTypeId.KgPerMSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.PoundMassPerSquareFoot, SymbolTypeId.LbMassPerFtSup2);
      // Thermal and material property symbols. Each enum member is paired as listed even where the
      // two names differ in wording.
      _twoSidedDictionary.Add(RevitUnitSymbolType.WattPerMeterKelvin, SymbolTypeId.WPerMK);
      _twoSidedDictionary.Add(RevitUnitSymbolType.JoulePerGramDegreeCelsius, SymbolTypeId.JPerGDegreeC);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Joule_per_gram, SymbolTypeId.JPerG);
      _twoSidedDictionary.Add(RevitUnitSymbolType.NanogramPerPascalSecondSquareMeter, SymbolTypeId.NgPerPaSMSup2);
      _twoSidedDictionary.Add(RevitUnitSymbolType.OhmMeter, SymbolTypeId.OhmM);
      _twoSidedDictionary.Add(RevitUnitSymbolType.BtuPerInternationalTableHourFootDegreeFahrenheit, SymbolTypeId.BtuPerHFtDegreeF);
      _twoSidedDictionary.Add(RevitUnitSymbolType.BtuPerPoundFahrenheit, SymbolTypeId.BtuPerLbDegreeF);
      _twoSidedDictionary.Add(RevitUnitSymbolType.LowercaseBtuPerPound, SymbolTypeId.BtuPerLb);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Grain_per_hour_squareFoot_inchMercury, SymbolTypeId.GrPerHFtSup2InHg);
      // Percent_mil is paired with PerMille.
      _twoSidedDictionary.Add(RevitUnitSymbolType.Percent_mil, SymbolTypeId.PerMille);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Millidegree, SymbolTypeId.Dm);
      _twoSidedDictionary.Add(RevitUnitSymbolType.JoulePerKilogramCelsius, SymbolTypeId.JPerKgDegreeC);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MicrometerPerMeter, SymbolTypeId.UmPerMDegreeC);
      _twoSidedDictionary.Add(RevitUnitSymbolType.MicroinchPerInch, SymbolTypeId.UinPerInDegreeF);
      // US ton mass has three members (Tons, T, St), each with the SymbolTypeId of the same name.
      // The force lines after TonsForce and StF repeat that three-way split.
      _twoSidedDictionary.Add(RevitUnitSymbolType.UsTonnesMassTons, SymbolTypeId.UsTonnesMassTons);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UsTonnesMassT, SymbolTypeId.UsTonnesMassT);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UsTonnesMassSt, SymbolTypeId.UsTonnesMassSt);
      _twoSidedDictionary.Add(RevitUnitSymbolType.TonsForce, SymbolTypeId.Tonsf);
      _twoSidedDictionary.Add(RevitUnitSymbolType.StF, SymbolTypeId.Stf);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UsTonnesForceTons, SymbolTypeId.UsTonnesForceTons);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UsTonnesForceT, SymbolTypeId.UsTonnesForceT);
      _twoSidedDictionary.Add(RevitUnitSymbolType.UsTonnesForceSt, SymbolTypeId.UsTonnesForceSt);
      // LPerMin and Lpm are the last two flow spellings, each with its own id. A new pair can go
      // anywhere in this method, since its position does not affect lookups.
      _twoSidedDictionary.Add(RevitUnitSymbolType.LPerMin, SymbolTypeId.LPerMin);
      _twoSidedDictionary.Add(RevitUnitSymbolType.Lpm, SymbolTypeId.Lpm);
    }

    /// <summary>
    /// Declared last but read only through Instance, so its place in the class does not matter. The
    /// factory runs the private constructor once, and Lazy's default thread-safe mode stops
    /// concurrent first reads from building two tables.
    /// </summary>
    private static readonly Lazy<RevitUnitSymbolTypeConverter> _instance = new Lazy<RevitUnitSymbolTypeConverter>(() => new RevitUnitSymbolTypeConverter());
  }
}
