/*
 * Represents a camera accessory entry that is bound to a DbOpsCameraAccessories record and
 * registered as the main implementation of IOpsCameraAccessories. Db casts the stored DbRef to
 * that record type, and EmptyDbRef supplies its placeholder object. ToString renders the record
 * name and the SpecCount through a localized amount format.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.CAE.Model.Markers;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.OPS.Impl.Devices.VideoSurveillance
{
    [MainImplementedInterface(typeof(IOpsCameraAccessories), DeviceCreateType.СamerasAccessories)]
    [DbMapType(typeof(DbOpsCameraAccessories))]
    [UgoType(UgoTypeCode.OpsCameraAccessories, Version = OpsCameraAccessories.Version, Text = ObjectLibOpsLocalizationDictionary.TID_OPS_CAMERA_ACCESSORIES)]
    public sealed class OpsCameraAccessories : AcadDbData, IOpsCameraAccessories
    {
        public const int Version = 3;

        public OpsCameraAccessories(IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// Supplies the record type's placeholder object, used as the empty database reference.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbOpsCameraAccessories.EmptyObjRef;
        }

        [SpecField(Text = PlatformLocalizationDictionary.TID_NAME)]
        public DbOpsCameraAccessories Db => DbRef as DbOpsCameraAccessories;

        /// <summary>
        /// Fills the localized amount format with the record name and the count as an
        /// invariant-culture string, so a count of 2 is written as "2".
        /// </summary>
        public override string ToString()
        {
            return string.Format(WireCommonLocalizationDictionary.TID_AMOUNT_COUNT.GetLocalizedString(),
               Db.DbName, SpecCount.ToInvariantString());
        }
    }
}
