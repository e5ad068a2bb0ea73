/*
 * Wraps a canal supplement record and reports a localized count-type label through
 * ISpecEquipCountProvider.
 */
using System;
using Prisarix.Data.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
    /// <summary>
    /// Marked obsolete. Unlike the cover and partition classes, it carries no drawing-type or
    /// spec-table attributes.
    /// </summary>
    [Obsolete]
    public sealed class ScsCableCanalSupplement : AcadDbData, Data.ISpecEquipCountProvider
    {
        public ScsCableCanalSupplement(Acad.IAcadNet net) : base(net)
        {
        }


        [CAE.Model.BoM.Spec.SpecField(Text = PlatformLocalizationDictionary.Caption)]
        public ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment.DbScsCableCanalSupplement Db =>
            DbRef as ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment.DbScsCableCanalSupplement;

        protected override Data.IDbObject EmptyDbRef()
        {
            return ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment.DbScsCableCanalSupplement.EmptyObjRef;
        }

        /// <summary>
        /// The label is looked up anew on each read rather than cached.
        /// </summary>
        public string CountType => WireCommonLocalizationDictionary.CanalSupplement.GetLocalizedString();
    }
}
