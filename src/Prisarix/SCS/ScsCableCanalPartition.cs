/*
 * Represents a canal partition in the drawing and the bill of materials, mirroring the cover class
 * but rounding by the partition's own Length. Its quantity starts from the inherited SpecCount and
 * is reshaped by the measure unit read from SpecCableCanalRefToDb.
 */
using System;
using Prisarix.Data.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
    [Acad.UgoType(2110, Text = WireCommonLocalizationDictionary.CanalPartition, Version = ScsCableCanalPartition.Version, IsVisibleInUgoEditor = false)]
    [CAE.Model.BoM.Spec.SpecTable(Text = WireCommonLocalizationDictionary.CanalPartition, Category = WireCommonLocalizationDictionary.CanalCables)]
    [CAE.Model.BoM.Spec.SpecTableSb(Text = WireCommonLocalizationDictionary.CanalPartition, Category = WireCommonLocalizationDictionary.CanalCables)]
    [Data.DbMapType(typeof(ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment.DbCableCanalPartition))]
    public sealed class ScsCableCanalPartition : AcadDbData
    {
        public const int Version = 3;
        public ScsCableCanalPartition(Acad.IAcadNet net) : base(net)
        {
        }


        [CAE.Model.BoM.Spec.SpecField(Text = PlatformLocalizationDictionary.Caption)]
        public ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment.DbCableCanalPartition Db =>
            DbRef as ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment.DbCableCanalPartition;

        protected override Data.IDbObject EmptyDbRef()
        {
            return ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment.DbCableCanalPartition.EmptyObjRef;
        }

        [CAE.Model.BoM.Spec.SpecField(Text = WireCommonLocalizationDictionary.SpecCountByUserSelect)]
        public double SpecCountByUserSelect
        {
            get
            {
                switch (SpecCableCanalRefToDb.CableMeasureUnit)
                {
                    case CanalMeasureUnit.METRE: return SpecCount;
                    case CanalMeasureUnit.PIECE:
                        // With a zero or negative Length the division would go to infinity or flip
                        // sign, so the count is returned as it is.
                        if (Db.Length <= 0) return SpecCount;
                        // For example, SpecCount 5 and Length 3 give 5 / 3 ≈ 1.67, which rounds up
                        // to 2, so the result is 6.
                        return Math.Ceiling(SpecCount / Db.Length) * Db.Length;
                    case CanalMeasureUnit.BOX:
                        if (Db.Length <= 0) return SpecCount;
                        if (Db.CountPerBox <= 0) return SpecCount;
                        // The count is rounded up to LengthInBox only after both guards pass; for
                        // example, 5 with LengthInBox 12 gives 12.
                        return Math.Ceiling(SpecCount / Db.LengthInBox) * Db.LengthInBox;
                    default:
                        // This branch is reached only for a CanalMeasureUnit value outside the
                        // three handled cases.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [CAE.Model.BoM.Spec.SpecField(Text = WireCommonLocalizationDictionary.SpecCountMeasureUnit)]
        public string SpecCountMeasureUnit => DataBaseLocalizationDictionary.Meter.GetLocalizedString();

        public override string ToString()
        {
            // Formats the localized short caption with the record name and the count written in
            // invariant culture, so a decimal point is used regardless of locale.
            return String.Format(WireCommonLocalizationDictionary.CanalShortText.GetLocalizedString(), Db.DbName, SpecCount.ToInvariantString());
        }
    }
}
