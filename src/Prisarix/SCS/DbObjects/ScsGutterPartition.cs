/*
 * Specification record for a gutter partition whose reported quantity follows the measure unit
 * chosen for gutter canals. Metres give the raw SpecCount. Pieces and boxes round it up to whole
 * multiples of the partition length or the box length, and keep the raw count when the required
 * length data is zero or negative. The norm unit column is always metres.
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

[DbMapType(typeof(DbScsGutterPartition))
 , UgoType(2109
         , Text = WireCommonLocalizationDictionary.ScsGutterPartition_NAME
         , Version = 3
         , IsVisibleInUgoEditor = false)
 , SpecTable(Text = WireCommonLocalizationDictionary.ScsGutterPartition_NAME
           , Category = WireCommonLocalizationDictionary.WireCanalSpecCategory)
 , SpecTableSb(Text = WireCommonLocalizationDictionary.ScsGutterPartition_NAME
             , Category = WireCommonLocalizationDictionary.WireCanalSpecCategory)]
public sealed class ScsGutterPartition : AcadDbData
{
    /// <summary>
    /// Kept equal to the Version in the UgoType attribute.
    /// </summary>
    public const int Version = 3;

    #region Реквизиты спецификации
    [SpecField(Text = PlatformLocalizationDictionary.Name_NAME)]
    public DbScsGutterPartition Db
    {
        get { return DbRef as DbScsGutterPartition; }
    }

    protected override IDbObject EmptyDbRef()
    {
        return DbScsGutterPartition.EmptyObjRef;
    }

    [SpecField(Text = WireCommonLocalizationDictionary.CountIf180)]
    public double SpecCountByUserSelect
    {
        get
        {
            // The unit is read from SpecGutterCanalRefToDb, not from this record.
            switch (SpecGutterCanalRefToDb.GutterMeasureUnit)
            {
                case CanalMeasureUnit.METRE:
                    return SpecCount;
                case CanalMeasureUnit.PIECE:
                    // Without a positive PartitionLength no rounding is possible, so the raw count
                    // is returned.
                    if (Db.PartitionLength <= 0d)
                    {
                        return SpecCount;
                    }
                    else
                    {
                        // Example: SpecCount 5.5 with PartitionLength 3 gives ceiling(1.83) = 2,
                        // reported as 6.
                        return Math.Ceiling(SpecCount / Db.PartitionLength) * Db.PartitionLength;
                    }

                case CanalMeasureUnit.BOX:
                    if (Db.PartitionLength <= 0d)
                    {
                        return SpecCount;
                    }

                    // PartitionLength and CountPerBox must both be positive before rounding. The
                    // result is a multiple of LengthInBox, e.g. SpecCount 5.5 with LengthInBox 4
                    // gives ceiling(1.375) = 2, reported as 8.
                    if (Db.CountPerBox <= 0d)
                    {
                        return SpecCount;
                    }
                    else
                    {
                        return Math.Ceiling(SpecCount / Db.LengthInBox) * Db.LengthInBox;
                    }

                default:
                    // Any unit outside the three handled cases throws.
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
            // The label is fixed to metres, because every branch above returns a length.
            return DataBaseLocalizationDictionary.Meter.GetLocalizedString();
        }
    }

    public ScsGutterPartition ( IAcadNet net ) 
    : base(net) { }

    public override string ToString() => 
        string.Format(WireCommonLocalizationDictionary.SpecRecordWithCount.GetLocalizedString(), 
            Db.DbName, 
            SpecCount.ToInvariantString());
}
