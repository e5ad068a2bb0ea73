/*
 * Video surveillance device placed on a plan, mapped to a DbOpsVideoDevice record and synchronized
 * through its base class. It mostly sets fixed flags, forwards interface members to the base and
 * picks its image from the record's device type.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.OPS.Impl.Devices.VideoSurveillance
{
    [UgoType(5032, Version = Version, Text = VideoSurveillanceCaptions.OpsVideoDevice)]
    [DbMapType(typeof(DbOpsVideoDevice))]
    [MainImplementedInterface(typeof(IOpsVideoDevice),DeviceCreateType.ByUser)]
    public sealed class OpsVideoDevice : OpsSynchronizedDevice, IOpsVideoDevice, IFidersShell, ICaeSubFiderObjects, IPortArchitecture, IPortMasterSlave, IPortMaster, ICaePersonalUtilitySet, IRefToDb, IBusDevice, IOpsSchemaObject
    {
        /// <summary>
        /// Supplies the Version value of the UgoType attribute on this class.
        /// </summary>
        public const int Version = 20;
        public OpsVideoDevice(IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// Typed view of DbRef; null when DbRef is not a DbOpsVideoDevice.
        /// </summary>
        public new DbOpsVideoDevice Db => DbRef as DbOpsVideoDevice;

        protected override IDbObject EmptyDbRef()
        {
            // Returns the shared empty DbOpsVideoDevice reference.
            return DbOpsVideoDevice.EmptyObjRef;
        }

        #region ======== owner members =========
        /// <summary>
        /// Explicit IOpsDevice implementation that reads and writes the base ObjectLabel unchanged.
        /// </summary>
        string IOpsDevice.ObjectLabel
        {
            get => base.ObjectLabel;
            set => base.ObjectLabel = value;
        }
        #endregion

        [UgoProperty]
        [Reflection.Property(Text = VideoSurveillanceCaptions.ControlDeviceNumber,
            Category = PlatformPropertyCategories.Main 
        )]
        public string ControlDeviceNumber { get; set; }

        /// <summary>
        /// Fixed to true for every video device.
        /// </summary>
        public bool IsStartNewTrain => true;


        /// <summary>
        /// Reads the typed Db record. Video detection devices and any unlisted type share the IP
        /// camera image.
        /// </summary>
        public override Enum Image => Db.VideoDeviceType switch
        {
            OpsVideoDeviceTypeEnum.Unknown => OpsImages.OpsImages.VideoCameraDefault,
            OpsVideoDeviceTypeEnum.Cesar => OpsImages.OpsImages.OpsBlkCameraCesar,
            OpsVideoDeviceTypeEnum.IPCamera => OpsImages.OpsImages.OpsBlkIpCamera,
            OpsVideoDeviceTypeEnum.IPVideoEncoder => OpsImages.OpsImages.OpsBlkVideoEncoder,
            OpsVideoDeviceTypeEnum.VideoDetectionDevice => OpsImages.OpsImages.OpsBlkIpCamera,
            _ => OpsImages.OpsImages.OpsBlkIpCamera
        };

        /// <summary>
        /// IBusDevice gets the untyped base record, not the typed Db above.
        /// </summary>
        IDbObject IBusDevice.Db => base.Db;

        public override string Category => VideoSurveillanceCaptions.VideoSurveillanceTabName.GetLocalizedString();
        public override bool IsMasterDevice => true;
        public override bool IsCanReplaceObj => true;
    }

}
