/*
 * Specification record for a gutter cover whose reported quantity depends on the measure unit
 * chosen for gutter canals. In metres the raw SpecCount is reported. In pieces or boxes it is
 * rounded up to whole multiples of a length, falling back to the raw count when the needed length
 * data is not positive. The norm unit column is always metres.
 */
using System;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.DbObjects;

[DbMapType(typeof(DbScsGutterCover))
 , UgoType(2107
         , Text = WireCommonLocalizationDictionary.ScsGutterCover_NAME
         , Version = 3
         , IsVisibleInUgoEditor = false)
 , SpecTable(Text = WireCommonLocalizationDictionary.ScsGutterCover_NAME
           , Category = WireCommonLocalizationDictionary.WireCanalSpecCategory)
 , SpecTableSb(Text = WireCommonLocalizationDictionary.ScsGutterCover_NAME
             , Category = WireCommonLocalizationDictionary.WireCanalSpecCategory)]
public sealed class ScsGutterCover : AcadDbData
{
    /// <summary>
    /// Matches the Version given in the UgoType attribute above.
    /// </summary>
    public const int Version = 3;

    #region Реквизиты спецификации
    [SpecField(Text = PlatformLocalizationDictionary.Name_NAME)]
    public DbScsGutterCover Db
    {
        get { return DbRef as DbScsGutterCover; }
    }

    protected override IDbObject EmptyDbRef()
    {
        return DbScsGutterCover.EmptyObjRef;
    }

    [SpecField(Text = WireCommonLocalizationDictionary.CountIf180)]
    public double SpecCountByUserSelect
    {
        get
        {
            // The unit comes from SpecGutterCanalRefToDb, not from this record.
            switch (SpecGutterCanalRefToDb.GutterMeasureUnit)
            {
                case CanalMeasureUnit.METRE:
                    return SpecCount;
                case CanalMeasureUnit.PIECE:
                    // A zero or negative CoverLength would make the division meaningless, so the
                    // raw count is reported.
                    if (Db.CoverLength <= 0d)
                    {
                        return SpecCount;
                    }
                    else
                    {
                        // Example: SpecCount 7.3 with CoverLength 2 gives ceiling(3.65) = 4,
                        // reported as 8.
                        return Math.Ceiling(SpecCount / Db.CoverLength) * Db.CoverLength;
                    }

                case CanalMeasureUnit.BOX:
                    if (Db.CoverLength <= 0d)
                    {
                        return SpecCount;
                    }

                    // CoverLength and CountPerBox must both be positive before rounding. The
                    // result is a multiple of LengthInBox, e.g. SpecCount 7.3 with LengthInBox 6
                    // gives ceiling(1.22) = 2, reported as 12.
                    if (Db.CountPerBox <= 0d)
                    {
                        return SpecCount;
                    }
                    else
                    {
                        return Math.Ceiling(SpecCount / Db.LengthInBox) * Db.LengthInBox;
                    }

                default:
                    // Any other unit value throws, so a new measure unit needs its own case here.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
    #endregion Реквизиты спецификации

    [SpecField(Text = WireCommonLocalizationDictionary.NormCount)]
    public string SpecCountMeasureUnit
    {
        get
        {
            // The label stays metres whichever unit is selected, because SpecCountByUserSelect
            // converts pieces and boxes back into lengths.
            return DataBaseLocalizationDictionary.Meter.GetLocalizedString();
        }
    }
    
    public ScsGutterCover ( IAcadNet net ) 
    : base(net) { }

    public override string ToString() => 
        string.Format(WireCommonLocalizationDictionary.SpecRecordWithCount.GetLocalizedString(), 
            Db.DbName, 
            SpecCount.ToInvariantString());
}
