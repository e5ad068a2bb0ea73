/*
 * Represents a storage battery as an AcadData object mapped to a DbOpsStorageBattery record. Db
 * reads that record by casting DbRef, and the device id can be edited in the property grid through
 * DbIdPrp. In specification reports it always counts as a leaf entry with no child objects.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

#nullable disable

namespace Prisarix.OPS.Impl.Devices
{
    [MainImplementedInterface(typeof(IOpsStorageBattery), DeviceCreateType.All)]
    [DbMapType(typeof(DbOpsStorageBattery))]
    [UgoType(5046, Version = Version, Text = ObjectLibOpsLocalizationDictionary.StorageBattery)]
    public sealed class OpsStorageBattery : AcadData, IOpsStorageBattery, IDbSpecificationObject, IDbIdProvider
    {
        public const int Version = 4;

        public OpsStorageBattery(IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// The cast yields null when DbRef holds any other record type, so callers must check
        /// before reading fields.
        /// </summary>
        public DbOpsStorageBattery Db => DbRef as DbOpsStorageBattery;

        protected override IDbObject EmptyDbRef() => DbOpsStorageBattery.EmptyObjRef;

        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.DeviceId, Category = PlatformLocalizationDictionary.UgoCategory, HasResetMenuItem = true)]
        [PropPageButton(Text = PlatformLocalizationDictionary.DeviceId, Icon = Prisarix.Data.Images.Create, HandlerType = typeof(OpsDeviceDbIdChangerButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<OpsDeviceDbIdChangerButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverter))]
        public int DbIdPrp { get => DbId; set => DbId = value; }

        /// <summary>
        /// The type comes from the empty reference rather than the bound record, so it is available
        /// even before a record is attached.
        /// </summary>
        public Type DbIdType => EmptyDbRef().GetType();

        protected override int GetDbId() => DbId;
        public int DbId { get; set; }
        #region IDbSpecificationObject

        /// <summary>
        /// A fresh empty list is returned on every call, so a battery adds no nested rows to a
        /// report.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(CAE.Model.Markers.IMarkersFiltersInfo specFiltersInfo)
            => new();

        public double SpecCount { get; set; }
        /// <summary>
        /// The getter always returns true and the setter discards its value, so the object can
        /// never be excluded from the specification.
        /// </summary>
        public bool IsSpec { get => true; set { } }

        #endregion
    }
}
