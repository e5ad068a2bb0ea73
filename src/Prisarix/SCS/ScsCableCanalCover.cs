/*
 * Represents a canal cover both in the drawing and in the bill of materials, exposing its
 * catalogue record and a quantity adjusted to the measure unit the user chose for canals. The
 * quantity property reads the inherited SpecCount and the unit from SpecCableCanalRefToDb, then
 * rounds up to whole cover lengths or whole box lengths.
 */
using System;
using Prisarix.Data.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
    [Acad.UgoType(2108, Text = WireCommonLocalizationDictionary.CanalCover, Version = ScsCableCanalCover.Version, IsVisibleInUgoEditor = false)]
    [CAE.Model.BoM.Spec.SpecTable(Text = WireCommonLocalizationDictionary.CanalCover, Category = WireCommonLocalizationDictionary.CanalCables)]
    [CAE.Model.BoM.Spec.SpecTableSb(Text = WireCommonLocalizationDictionary.CanalCover, Category = WireCommonLocalizationDictionary.CanalCables)]
    [Data.DbMapType(typeof(ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment.DbCableCanalCover))]
    public sealed class ScsCableCanalCover : AcadDbData
    {
        public const int Version = 3;
        public ScsCableCanalCover(Acad.IAcadNet net) : base(net)
        {
        }

        [CAE.Model.BoM.Spec.SpecField(Text = PlatformLocalizationDictionary.Caption)]
        public ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment.DbCableCanalCover Db => DbRef as ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment.DbCableCanalCover;

        protected override Data.IDbObject EmptyDbRef() => ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment.DbCableCanalCover.EmptyObjRef;

        [CAE.Model.BoM.Spec.SpecField(Text = WireCommonLocalizationDictionary.SpecCountByUserSelect)]
        public double SpecCountByUserSelect
        {
            get
            {
                // Metres pass the raw length through, while pieces and boxes round it up to whole
                // multiples of a catalogue length.
                switch (SpecCableCanalRefToDb.CableMeasureUnit)
                {
                    case CanalMeasureUnit.METRE: return SpecCount;
                    case CanalMeasureUnit.PIECE:
                        if (Db.CoverLength <= 0) return SpecCount;
                        // For example, SpecCount 7.3 with CoverLength 2 gives 7.3 / 2 = 3.65,
                        // which rounds up to 4, so the result is 8.
                        return Math.Ceiling(SpecCount / Db.CoverLength) * Db.CoverLength;
                    case CanalMeasureUnit.BOX:
                        // A non-positive CoverLength or CountPerBox falls back to the unrounded
                        // count. Otherwise the count is rounded up to whole LengthInBox units, so
                        // 7.3 with LengthInBox 6 becomes 12.
                        if (Db.CoverLength <= 0) return SpecCount;
                        if (Db.CountPerBox <= 0) return SpecCount;
                        return Math.Ceiling(SpecCount / Db.LengthInBox) * Db.LengthInBox;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [CAE.Model.BoM.Spec.SpecField(Text = WireCommonLocalizationDictionary.SpecCountMeasureUnit)]
        public string SpecCountMeasureUnit => DataBaseLocalizationDictionary.Meter.GetLocalizedString();

        public override string ToString()
        {
            return String.Format(WireCommonLocalizationDictionary.CanalShortText.GetLocalizedString(), Db.DbName, SpecCount.ToInvariantString());
        }
    }
}
