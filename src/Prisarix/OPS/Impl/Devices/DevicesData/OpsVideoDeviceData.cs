/*
 * Wraps a DbOpsVideoDevice record as a video device on top of the synchronized-device base. The
 * icon is chosen by the record's video device type. The device always reports itself as a master
 * device that starts a new train and can be replaced. It also holds an editable number for the
 * control device it is attached to.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Impl.Devices.VideoSurveillance;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Platform.Localization;
using ObjectLibOpsLocalization = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;
using PlatformLocalization = Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
    /// <summary>Видеокамера, Монитор, Прочее оборудование видеонаблюдения.</summary>
    [DbMapType(typeof(DbOpsVideoDevice))]
    [UgoType(5057, Version = Version, Text = PlatformLocalization.VideoCameraName)]
    public sealed class OpsVideoDeviceData : OpsSynchronizedDeviceData, IOpsVideoDevice
    {
        /// <summary>
        /// The record typed as IOpsDevice declares it; the Db of this class hides the inherited ones, so the
        /// interface member is implemented explicitly.
        /// </summary>
        global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice global::Prisarix.OPS.Interfaces.OpsDeviceShells.IOpsDevice.Db => Db as global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice;

        /// <summary>Версия.</summary>
        public const int Version = 5;

        /// <summary>
        /// The only constructor; the container is resolved by the base's single-argument
        /// constructor.
        /// </summary>
        public OpsVideoDeviceData(IAcadNet net)
            : base(net)
        { }

        /// <summary>Db-элемент.</summary>
        public DbOpsVideoDevice? Db => this.DbRef as DbOpsVideoDevice;

        /// <summary>
        /// Supplies this type's empty record, matching the type that Db casts to.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbOpsVideoDevice.EmptyObjRef;
        }

        public override object SelectUgoOpsDeviceData()
        {
            // The symbol name is looked up by the shape type OpsVideoDevice.
            return GetUgoName(typeof(OpsVideoDevice));
        }

        /// <summary>
        /// Номер прибора ППУ/ППКОП, к которому подключено устройство
        /// </summary>
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalization.ControlDeviceNumberName, Category = PlatformLocalization.Display)]
        public string ControlDeviceNumber { get; set; }

        /// <summary>
        /// Unconditionally true for every video device.
        /// </summary>
        public bool IsStartNewTrain => true;

        /// <summary>Возвращает иконку прибора.</summary>
        public override System.Enum Image
        {
            get
            {
                // Recorder, monitor and other-device types get their own icons; Camera,
                // NotVideorecorder and any unlisted value all get the camera icon.
                switch (Db.VideoDeviceType)
                {
                    case OpsVideoDeviceTypeEnum.VideoRecorder:
                        return OpsImages.OpsImages.UgoVideoDevices_Videoregistratory_inve;

                    case OpsVideoDeviceTypeEnum.Monitor:
                        return OpsImages.OpsImages.UgoVideoDevices_RYum15;

                    case OpsVideoDeviceTypeEnum.Camera:
                        return OpsImages.OpsImages.UgoVideoDevices_kamera_vydeonabludeniya_RYum10;

                    case OpsVideoDeviceTypeEnum.OtherVideoDevice:
                        return OpsImages.OpsImages.UgoVideoDevices_RYum11_15;

                    case OpsVideoDeviceTypeEnum.NotVideorecorder:
                        return OpsImages.OpsImages.UgoVideoDevices_kamera_vydeonabludeniya_RYum10;

                    default:
                        return OpsImages.OpsImages.UgoVideoDevices_kamera_vydeonabludeniya_RYum10;
                }
            }
        }

        /// <summary>
        /// Every instance reports the same localized video-device category.
        /// </summary>
        public string Category => ObjectLibOpsLocalization.VideoDevice.GetLocalizedString();

        /// <inheritdoc />
        public override bool IsMasterDevice => true;

        /// <summary>
        /// Unconditionally true, so any video device may be replaced.
        /// </summary>
        public bool IsCanReplaceObj => true;

        /// <summary>Db-элемент.</summary>
        IDbObject IBusDevice.Db => base.Db;
    }
}
