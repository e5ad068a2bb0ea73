/*
 * Models a video surveillance camera placed in a drawing and draws its field of view. The camera
 * tilt (BetaAngle), the height of the aimed floor point (DirectionPointHeight) and the length of
 * the aiming line (DirectionVectorLength) are kept consistent: changing the angle recomputes the
 * length, and changing the point height or the mounting height recomputes the angle. Observation
 * zone geometry comes from a resolved IVideoObservationZoneCalculator and is turned into 3D view
 * parts for the model and into line and hatch graphics for the 2D plan. Lens and accessories are
 * referenced by database ids and are turned into specification children when reports are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Db.Enums;
using static Prisarix.OPS.Impl.Devices.VideoSurveillance.PropertyBuilder.PropertyBuilder;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.VideoObservation;
using Prisarix.OPS.OpsImages;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;
using Prisarix.OPS.Impl.Devices.VideoSurveillance.PropertyBuilder;
using Prisarix.OPS.Impl.PropertyVisible;

namespace Prisarix.OPS.Impl.Devices.VideoSurveillance
{    /// <summary>
     /// Камера видеонаблюдения
     /// </summary>
    [Acad.UgoType(OpsUgoTypes.OpsSecurityCamera, Version = 25, Text = ObjectLibOpsLocalizationDictionary.OpsSecurityCamera)]
    [DbMapType(typeof(DbOpsSecurityCamera))]
    [PropertyGridMenuProvider(typeof(OpsSecurityCameraMenu))]
    [MainImplementedInterface(typeof(IOpsSecurityCamera), DeviceCreateType.CaeFactory)]
    public sealed class OpsSecurityCamera : OpsDevice, IOpsSecurityCamera
    {
        /// <summary>
        /// Aiming line length in drawing units. It is used as the initial length, as the default
        /// stored value, and as the fallback when the tilt is zero and no length can be derived
        /// from the heights.
        /// </summary>
        private const double DefaultCameraDirectionLength = 1000;

        /// <summary>
        ///  Версия чертежа.
        /// </summary>
        public const int Version = 25;

        /// <summary>
        /// Создание нового экземпляра.
        /// </summary>
        public OpsSecurityCamera(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        /// <summary>
        /// Takes the container explicitly, while the public constructor resolves one from
        /// CwPlatform.
        /// </summary>
        internal OpsSecurityCamera(IAcadNet net, IContainer container) : base(net, container) { }

        #region Настройки в ugo

        /// <summary>
        /// Starting resolution. The Resolution setter later limits it to the database record's
        /// value.
        /// </summary>
        private int _resolution = 380;
        private double _detailing = 20;
        /// <summary>
        /// Tilt below the horizontal in degrees. The setter keeps it within 0..90.
        /// </summary>
        private double _betaAngle;
        /// <summary>
        /// Height of the aimed point, measured on the same scale as MountingHeightMm.
        /// RecalcBetaAngle clamps it so it never exceeds the mounting height.
        /// </summary>
        private double _directionPointHeight;
        private double _directionVectorLength = DefaultCameraDirectionLength;

        /// <summary>
        /// Код записи описания устройства в таблице ddobjectsettings БД.
        /// </summary>
        [UgoProperty]
        public override int DbId
        {
            get => base.DbId;
            set
            {
                base.DbId = value;

                // Nothing is reloaded while the object is being deserialized or when the id is
                // cleared to 0, so the stored resolution survives loading.
                if (SerializationInProgress || value == 0)
                {
                    return;
                }

                // A new device record resets the resolution to that record's maximum. This value
                // also passes the setter's cap, unless the record holds a value of 0 or less.
                Resolution = Db.Resolution;
            }
        }

        /// <summary>Возвращает текст подсказки</summary>
        protected override string GetTooltipString()
        {
            // The base tooltip is followed by seven measurement lines. Each value is computed by
            // the geometry calculators at the moment the tooltip is built. The last line uses
            // Append, so the text has no trailing newline.
            var tooltip = new System.Text.StringBuilder(base.GetTooltipString());
            tooltip.AppendLine();
            tooltip.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.BetaAngleMeasure.GetLocalizedString(),
                BetaAngle));
            tooltip.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.AlphaHorAngleMeasure.GetLocalizedString(),
                AlphaHorizontalAngle));
            tooltip.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.AlphaVertAngleMeasure.GetLocalizedString(),
                AlphaVerticalAngle));
            tooltip.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.NearestBorderDistanceObservationZone.GetLocalizedString(),
                NearestBorderDistance));
            tooltip.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.FarthestBorderDistanceObservationZone.GetLocalizedString(),
                FarthestBorderDistance));
            tooltip.AppendLine(string.Format(ObjectLibOpsLocalizationDictionary.NearestBorderWidthObservationZone.GetLocalizedString(),
                NearestBorderWidth));
            tooltip.Append(string.Format(ObjectLibOpsLocalizationDictionary.FarthestBorderWidthObservationZone.GetLocalizedString(),
                FarthestBorderWidth));
            return tooltip.ToString();
        }

        /// <summary>
        /// Геометрия по умолчанию.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts() => GetCameraBoxView();
        /// <summary>
        /// The aiming line runs from the camera origin to a point DirectionVectorLength ahead along
        /// local X, dropped by the height difference. For example, with a mounting height of 3000
        /// and a point height of 0, it ends at (L, 0, -3000).
        /// </summary>
        protected override List<IViewPart> GetAdditionalGraphics()
        {
            var viewParts = new List<IViewPart>();
            if (IsShowObservationZone)
            {
                var directionLines = new LineViewPart(
                    new Point3d(0, 0, 0),
                    new Point3d(DirectionVectorLength, 0, DirectionPointHeight - MountingHeightMm),
                     new Point3d(0, 0, 0), true)
                { LayerName = OpsLayerNames.OpsSecurityCameraObservationLinesLayer };
                viewParts.Add(directionLines);
            }

            if (!IsShowObservationZone)
            {
                return viewParts;
            }
            // The zone trapezium and the corner rays are added only while the observation zone is
            // switched on.
            viewParts.AddRange(GetObservationView());
            return viewParts;
        }

        /// <summary>
        /// Флаг отображения 2D условного обозначения в чертеже.
        /// </summary>
        public override bool Show2DUgo => !IsShowCameraBox();

        /// <summary>
        /// Zone points from the calculator are planar, so each one is placed on the floor by
        /// setting z to minus the mounting height.
        /// </summary>
        private List<IViewPart> GetObservationView()
        {
            var viewParts = new List<IViewPart>();
            VideoObservationGeometry zone = CwPlatform.ResolveNotNull<IVideoObservationZoneCalculator>().GetObservationZones(this,
                CameraRotationAngle);
            var listPoints = zone.ObservationTrapeziumCroppedByContour
                .Select(point => new Point3d(point.X, point.Y, -MountingHeightMm)).ToList();

            viewParts.AddRange(GetObservationTrapezium3DView(listPoints));

            // The rays start from a point moved FocalDistance along the tilted camera axis: x =
            // f·cos β, z = −f·sin β. β = 0 gives (f, 0, 0), and larger tilts move the point
            // downward.
            double pointZ = AngleConverter.GetRadiansFromDegrees(BetaAngle);
            var focalPoint = new Point3d(FocalDistance * Math.Cos(pointZ), 0, -FocalDistance * Math.Sin(pointZ));
            // One line goes from the focal point to each corner of the view pyramid already
            // cropped at floor level.
            viewParts.AddRange(zone.CameraAnglesCroppedByFloor.Select(point => new LineViewPart(focalPoint, point,
                 new Point3d(0, 0, 0), true)
            { LayerName = OpsLayerNames.OpsSecurityCameraObservationLinesLayer }));

            return viewParts;
        }

        private List<IViewPart> GetCameraBoxView()
        {
            var viewParts = new List<IViewPart>();
            // The box is turned by 90 − BetaAngle degrees, passed as the second rotation argument.
            // A camera tilted 30° therefore gets a 60° rotation.
            var cameraAngle = AngleConverter.GetRadiansFromDegrees(90 - BetaAngle);
            if (IsShowCameraBox())
            {
                double cameraWidth = Db.DbWidth;
                double cameraDepth = Db.DbDepth;
                double cameraHeight = Db.DbHeight;
                viewParts.Add(new BoxViewPart(new Point3d(0, 0, 0), cameraHeight, cameraWidth, cameraDepth, true, 0, cameraAngle, 0));
            }

            return viewParts;
        }

        /// <summary>
        /// A box is drawn only when a record exists and all three of its dimensions are non-zero.
        /// Otherwise Show2DUgo falls back to the 2D symbol.
        /// </summary>
        private bool IsShowCameraBox()
        {
            return Db != null &&
                   !Db.DbWidth.EqualsWithEpsilon(0) &&
                   !Db.DbHeight.EqualsWithEpsilon(0) &&
                   !Db.DbDepth.EqualsWithEpsilon(0);
        }

        /// <summary>
        /// Closes the polygon by first joining the last point to the first, then each point to its
        /// predecessor. Fewer than two points draw nothing.
        /// </summary>
        private List<IViewPart> GetObservationTrapezium3DView(IList<Point3d> contour)
        {
            var viewParts = new List<IViewPart>();
            if (contour.Count < 2)
            {
                return viewParts;
            }
            viewParts.Add(new LineViewPart(contour.Last(), contour.First(), true)
            { LayerName = OpsLayerNames.OpsSecurityCameraObservationTrapeziumLayer });
            for (int i = 1; i < contour.Count; i++)
            {
                viewParts.Add(new LineViewPart(contour[i], contour[i - 1], true)
                { LayerName = OpsLayerNames.OpsSecurityCameraObservationTrapeziumLayer });
            }
            return viewParts;
        }

        #endregion

        /// <summary>
        /// Запись PDMS базы данных.
        /// </summary>
        public DbOpsSecurityCamera Db => DbRef as DbOpsSecurityCamera;
        /// <summary>
        /// Создает пустой экземпляр.
        /// </summary>
        protected override IDbObject EmptyDbRef() => DbOpsSecurityCamera.EmptyObjRef;

        /// <summary>
        /// Идентификатор образа UGO объекта.
        /// </summary>
        public override Enum Image => OpsImages.OpsImages.Camera;

        /// <summary>
        /// Строительная классификация.
        /// </summary>
        public override bool IsDictate => false;


        /// <summary>
        /// Tilt in degrees. Values outside 0..90 are dropped without any change. Outside
        /// deserialization, accepting a value recomputes the aiming length so that the aimed point
        /// height stays fixed.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(110)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.BetaAngle, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public double BetaAngle
        {
            get => _betaAngle;
            set
            {
                if (value is < 0 or > 90)
                {
                    return;
                }
                _betaAngle = value;
                if (!SerializationInProgress)
                {
                    RecalcDirectionVectorLength();
                }
            }
        }


        /// <summary>
        /// Outside deserialization, a new height recomputes the tilt from the current aiming
        /// length.
        /// </summary>
        [UgoProperty(DefValue = 0)]
        [PropertyOrder(115)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.DirectionPointHeight, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public double DirectionPointHeight
        {
            get => _directionPointHeight;
            set
            {
                _directionPointHeight = value;
                if (!SerializationInProgress)
                {
                    RecalcBetaAngle();
                }
            }
        }

        /// <inheritdoc />
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.IndicateOverviewZone, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        [PropertyOrder(100)]
        [UgoProperty]
        public bool IsShowObservationZone { get; set; }

        /// <inheritdoc />
        [UgoProperty]
        [PropertyOrder(105)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.VideoResolution, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public int Resolution
        {
            get => _resolution;
            set
            {
                // The value is capped by the record's resolution, and zero or negative values are
                // ignored. This check reads Db, so a record must be attached.
                if (value > Db.Resolution || value <= 0)
                {
                    return;
                }

                _resolution = value;
            }
        }

        /// <inheritdoc />
        [UgoProperty(DefValue = 20)]
        [PropertyOrder(120)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.LinearizationPrecision, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public double Detailing
        {
            get => _detailing;
            set
            {
                // Negative detail values are ignored, while zero is accepted.
                if (value < 0)
                {
                    return;
                }
                _detailing = value;
            }
        }

        /// <inheritdoc />
        [PropertyOrder(130)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.VerticalFieldOfViewAngle, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public double AlphaVerticalAngle => CwPlatform.ResolveNotNull<ICameraViewGeometryCalculator>().GetAlphaVerticalAngleDeg(this);

        /// <inheritdoc />
        [PropertyOrder(140)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.HorizontalFieldOfViewAngle, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public double AlphaHorizontalAngle => CwPlatform.ResolveNotNull<ICameraViewGeometryCalculator>().GetAlphaHorizontalAngleInDeg(this);

        /// <inheritdoc />
        [PropertyOrder(150)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.NearestBorderDistanceObservationZone, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public double NearestBorderDistance => CwPlatform.ResolveNotNull<ICameraViewGeometryCalculator>().GetNearestBorderDistanceInM(this);

        /// <inheritdoc />
        [PropertyOrder(160)]
        [DynamicPropertyFilter(typeof(FarthestBorderDistanceIsLargerNearestBorderDistance))]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.FarthestBorderDistanceObservationZone, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public double FarthestBorderDistance => CwPlatform.ResolveNotNull<ICameraViewGeometryCalculator>().GetFarthestBorderDistanceInM(this);

        /// <inheritdoc />
        [PropertyOrder(170)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.NearestBorderWidthObservationZone, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public double NearestBorderWidth => CwPlatform.ResolveNotNull<ICameraViewGeometryCalculator>().GetNearestBorderWidthInM(this);

        /// <inheritdoc />
        [PropertyOrder(180)]
        [DynamicPropertyFilter(typeof(FarthestBorderWidthIsLargerNearestBorderWidth))]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.FarthestBorderWidthObservationZone, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public double FarthestBorderWidth => CwPlatform.ResolveNotNull<ICameraViewGeometryCalculator>().GetFarthestBorderWidthInM(this);

        /// <inheritdoc />
        [UgoProperty(DefValue = DefaultCameraDirectionLength)]
        public double DirectionVectorLength
        {
            // This is a plain setter with no recalculation. RecalcDirectionVectorLength writes
            // through it, and deserialization restores it directly.
            get => _directionVectorLength;
            set => _directionVectorLength = value;
        }

        #region Reflection

        /// <summary>
        /// Clamps the point height to the mounting height first, so the drop is never negative. A
        /// zero length gives 90°, and equal heights give 0°. Otherwise the tilt is atan(drop /
        /// length) rounded to 2 decimals. For example, a mounting height of 3000, a point height of
        /// 1000 and a length of 2000 give atan(1) = 45.00.
        /// </summary>
        private void RecalcBetaAngle()
        {
            _directionPointHeight = Math.Min(_directionPointHeight, MountingHeightMm);
            var differenceCameraHeightBeamEnd = MountingHeightMm - DirectionPointHeight;
            if (DoubleExtensions.EqualsWithEpsilon(DirectionVectorLength, 0))
            {
                _betaAngle = 90;
                return;
            }
            _betaAngle =
                differenceCameraHeightBeamEnd.EqualsWithEpsilon(0) ?
                    0 :
                    Math.Round(AngleConverter.GetDegreeFromRadians(Math.Atan(differenceCameraHeightBeamEnd / DirectionVectorLength)),
                        2);
        }

        /// <summary>
        /// Derives the length as the drop divided by tan β, rounded. For example, β = 45 with a
        /// mounting height of 3000 and a point height of 0 gives 3000. When tan β is zero (β = 0),
        /// the length falls back to the default and the point height becomes the mounting height,
        /// so the line is horizontal.
        /// </summary>
        private void RecalcDirectionVectorLength()
        {
            var tanBeta = Math.Tan(AngleConverter.GetRadiansFromDegrees(BetaAngle));
            if (tanBeta.EqualsWithEpsilon(0))
            {
                DirectionVectorLength = DefaultCameraDirectionLength;
                _directionPointHeight = Math.Round(MountingHeightMm - DirectionVectorLength * tanBeta);
                return;
            }
            DirectionVectorLength = Math.Round((MountingHeightMm - DirectionPointHeight) / tanBeta);
        }

        /// <inheritdoc />
        protected override void OnMountingHeightChanged()
        {
            // The tilt is recomputed from the kept length and point height before the base
            // handling runs.
            RecalcBetaAngle();
            base.OnMountingHeightChanged();
        }

        #endregion

        #region Buisness

        /// <inheritdoc />
        [PropertyOrder(206)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.FocalDistance, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        [DynamicPropertyDescription(typeof(FocalDistanceDescription))]
        public double FocalDistance
        {
            get
            {
                // A missing or non-positive stored value falls back to the maximum focal distance
                // allowed by the record or lens.
                if (FocalDistanceSerialize <= 0)
                {
                    return DbMaxFocalDistance;
                }

                // Values outside the allowed range also fall back to the maximum. For example, a
                // range of 2.8..12 with the default stored value of 1 yields 12.
                if (FocalDistanceSerialize > DbMaxFocalDistance || FocalDistanceSerialize < DbMinFocalDistance)
                {
                    return DbMaxFocalDistance;
                }

                return FocalDistanceSerialize;
            }
            set => FocalDistanceSerialize = value;
        }
        /// <summary>
        /// Фокусное расстояние объектива в миллиметрах
        /// </summary>
        [UgoProperty(DefValue = 1)]
        public double FocalDistanceSerialize { get; set; } = 1;

        /// <summary>
        /// Computed by a resolved ICameraProjectionCalculator on every read and never cached. The
        /// same applies to the recognition and identification distances below.
        /// </summary>
        [PropertyOrder(190)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.DistanceOfDetection, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public double DistanceOfDetection => CwPlatform.ResolveNotNull<ICameraProjectionCalculator>().GetDistanceOfDetection(this);


        [PropertyOrder(191)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.DistanceOfRecognition, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public double DistanceOfRecognition => CwPlatform.ResolveNotNull<ICameraProjectionCalculator>().GetDistanceOfRecognition(this);


        [PropertyOrder(192)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.DistanceOfIdentification, ObjectLibOpsLocalizationDictionary.ExplosionProperties)]
        public double DistanceOfIdentification => CwPlatform.ResolveNotNull<ICameraProjectionCalculator>().GetDistanceOfIdentification(this);

        /// <inheritdoc />
        public double DbMaxFocalDistance
        {
            get
            {
                // A complex camera takes its focal range from the selected lens. With no lens
                // selected the range is 0, and FocalDistance then returns 0.
                if (Db.CameraType == OpsCameraTypeEnum.Complex)
                {
                    return ObjectiveLens == null ? 0 : 
                        ObjectiveLens.Db.MaxFocalDistance;
                }
                return Db.MaxFocalDistance;
            }
        }

        /// <inheritdoc />
        public double DbMinFocalDistance
        {

            get
            {
                if (Db.CameraType == OpsCameraTypeEnum.Complex)
                {

                    return ObjectiveLens == null ? 0 : 
                        ObjectiveLens.Db.MinFocalDistance;
                }
                return Db.MinFocalDistance;
            }
        }

        /// <summary>
        /// Id объектива охраняемого видеоконтроля.
        /// </summary>
        [UgoProperty]
        [DynamicPropertyFilter(typeof(DbCameraIsNullOrTypeIsComplex))]
        [PropertyOrder(202)]
        [System.ComponentModel.TypeConverter(typeof(DbIdConverter<DbOpsObjectiveLens>))]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.ObjectiveLens, PlatformLocalizationDictionary.References, EditorType =
                   typeof(DbIdEditorT<DbOpsObjectiveLens>), HasResetMenuItem = true)]
        public int ObjectiveLensDbId { get; set; }

        /// <summary>
        /// Объектив охраняемого видеоконтроля
        /// </summary>
        public IOpsObjectiveLens ObjectiveLens => GetObjectByDbId<OpsObjectiveLens, DbOpsObjectiveLens>(() => new OpsObjectiveLens(Net), ObjectiveLensDbId);
        /// <summary>
        /// Looks up the record of type TDb by id. It returns null when the record is missing or is
        /// not a DbObject. Otherwise it returns a new wrapper from the factory, carrying the
        /// record's id and a specification count of 1. Each call builds a fresh object.
        /// </summary>
        private T GetObjectByDbId<T, TDb>(Func<T> createT , int dbId) where T : class, IDbSpecificationObject
        {
            var lensDbObj = (Net.DatabaseObjects.GetDataObject(typeof(TDb), dbId))?.
                Object as DbObject;
            if (lensDbObj == null)
            {
                return null;
            }

            var lens = createT.Invoke();
            lens.DbId = lensDbObj.DbId;
            lens.SpecCount = 1;
            return lens;
        }
       

        /// <summary>
        /// Id корпуса охраняемого видеоконтроля.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(203)]
        [System.ComponentModel.TypeConverter(typeof(DbIdConverter<DbOpsCameraAccessories>))]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.CameraHousingAccessories, PlatformLocalizationDictionary.References, EditorType =
                   typeof(DbIdEditorT<DbOpsCameraAccessories>), HasResetMenuItem = true)]
        public int CasingDbId { get; set; }

        /// <summary>
        /// Predicate that matches accessory records of the casing type. The bracket and memory card
        /// predicates below work the same way for their types.
        /// </summary>
        internal static bool CasingDbIdFilter(DbOpsCameraAccessories accessories)
        {
            return accessories.AccessoriesType == CameraAccessoriesType.Casing;
        }

        /// <summary>
        /// Корпус охраняемого видеоконтроля
        /// </summary>
        private IOpsCameraAccessories Casing =>
            GetObjectByDbId<OpsCameraAccessories, DbOpsCameraAccessories>(() => new OpsCameraAccessories(Net), CasingDbId);
        /// <summary>
        /// Id кронштейна охраняемого видеоконтроля.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(204)]
        [System.ComponentModel.TypeConverter(typeof(DbIdConverter<DbOpsCameraAccessories>))]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.CameraHousingBracket, PlatformLocalizationDictionary.References, EditorType =
                   typeof(DbIdEditorT<DbOpsCameraAccessories>), HasResetMenuItem = true)]
        public int BracketDbId { get; set; }

        internal static bool BracketDbIdFilter(DbOpsCameraAccessories accessories)
        {
            return accessories.AccessoriesType == CameraAccessoriesType.CameraHousingBracket;
        }


        /// <summary>
        /// Кронштейн охраняемого видеоконтроля
        /// </summary>
        private IOpsCameraAccessories Bracket =>
            GetObjectByDbId<OpsCameraAccessories, DbOpsCameraAccessories>(() => new OpsCameraAccessories(Net), BracketDbId);
        /// <summary>
        /// Id карты памяти охраняемого видеоконтроля.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(205)]
        [System.ComponentModel.TypeConverter(typeof(DbIdConverter<DbOpsCameraAccessories>))]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.CameraMemoryCard, PlatformLocalizationDictionary.References, EditorType =
                   typeof(DbIdEditorT<DbOpsCameraAccessories>), HasResetMenuItem = true)]
        public int MemoryCardDbId { get; set; }

        internal static bool MemoryCardDbIdFilter(DbOpsCameraAccessories accessories)
        {
            return accessories.AccessoriesType == CameraAccessoriesType.MemoryCard;
        }

        /// <summary>
        /// Карта памяти охраняемого видеоконтроля
        /// </summary>
        private IOpsCameraAccessories MemoryCard =>
            GetObjectByDbId<OpsCameraAccessories, DbOpsCameraAccessories>(() => new OpsCameraAccessories(Net), MemoryCardDbId);

        /// <summary>Возвращает зависимые спецификационные объекты.</summary>
        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            // If the report filter hides the camera, only the base children are returned.
            // Otherwise the lens is added only when there is no record or the camera is complex.
            // Then the casing, bracket and memory card are added in that order, skipping any whose
            // id resolves to nothing.
            var specObjList = base.GetChildReportObjects(specFiltersInfo);

            if (!specFiltersInfo.ShowObject(this))
            {
                return specObjList;
            }

            if (Db == null || Db.IsComplexCamera())
            {
                var lens = ObjectiveLens;
                if (lens != null)
                {
                    specObjList.Add(lens);
                }
            }

            var caseAccessoriesObj = Casing;
            if (caseAccessoriesObj != null)
            {
                specObjList.Add(caseAccessoriesObj);
            }

            var bracketAccessoriesObj = Bracket;
            if (bracketAccessoriesObj != null)
            {
                specObjList.Add(bracketAccessoriesObj);
            }

            var memoryCardAccessoriesObj = MemoryCard;
            if (memoryCardAccessoriesObj != null)
            {
                specObjList.Add(memoryCardAccessoriesObj);
            }

            return specObjList;
        }
        /// <summary>
        /// Наименование объекта управления для маркировки.
        /// </summary>
        public string MarkControllerDevice
        {
            get
            {
                // The mark defaults to "X" when there is no master node or when the resolved
                // number is empty. If a node is both a video device and a controller, the
                // controller's number wins because it is checked last.
                var mark = string.Empty;

                IAcadObject nodeOfMasterSlot = GetNodeOfMasterSlot(this);
                if (nodeOfMasterSlot == null)
                {
                    mark = "X";
                }

                if (nodeOfMasterSlot is OpsVideoDevice videoDev)
                {
                    mark = videoDev.ControlDeviceNumber;
                }

                if (nodeOfMasterSlot is IOpsController controller)
                {
                    mark = controller.ControlDeviceNumber;
                }

                return string.IsNullOrEmpty(mark) ? "X" : mark;
            }
        }
        /// <summary>
        /// Тег подчиненной шлейфовой цепи для маркировки.
        /// </summary>
        public string MarkSlaveTrainNumber => GetSlaveTrainNumber();

        /// <summary>
        /// Метка подчиненной шлейфовой цепи для маркировки.
        /// </summary>
        public string MarkSlaveTrainLabel => GetSlaveTrainLabel();
        #endregion
        /// <summary>
        /// Тег линии связи устройства для маркировки. 
        /// </summary>
        public string MarkTrainNumber => TrainNumberForMarkingStr;
        public string AddressTrainNumber => DeviceAddressPrp;

        /// <summary>Категория устройства</summary>
        public override string Category => ObjectLibOpsLocalizationDictionary.VideoObservation.GetLocalizedString();


        /// <summary>Есть автоповорот при вставке</summary>
        public bool IsAutoRotate => false;

        /// <summary>Отрисовочные графические элементы в двухмерной модели</summary>
        protected override void Redraw2D()
        {
            // Previous graphics are cleared before the early return, so switching the zone off
            // also removes lines drawn earlier.
            WoGraphicContext.WoGraphicsClear();
            WoGraphicContext.IsWoGraphicsVisible = true;
            if (!IsShowObservationZone)
            {
                return;
            }

            var zone = GetObservationGeometry();

            // Draws the outline first, then the hatches, then the aiming line and corner rays, all
            // built from one zone calculation.
            DrawObservationTrapezium(zone.ObservationTrapeziumCroppedByContour);
            DrawObservationZone(zone, zone.ObservationTrapeziumCroppedByContour);
            DrawCameraAngles(zone);
        }

        private VideoObservationGeometry GetObservationGeometry()
        {
            var angle = CameraRotationAngle;
            return CwPlatform.ResolveNotNull<IVideoObservationZoneCalculator>().GetObservationZones(this,
                angle);
        }

        private void DrawObservationTrapezium(IReadOnlyList<Point3d> trapeziumPointsScaled)
        {
            AddWoGraphicsContour(trapeziumPointsScaled, OpsLayerNames.OpsSecurityCameraObservationTrapeziumLayer);
        }

        private void DrawObservationZone(VideoObservationGeometry observationGeometry,
            IReadOnlyList<Point3d> trapeziumPointsScaled)
        {
            // A hatch needs at least three points. With no contour assigned, the trapezium itself
            // is hatched. Otherwise each cropped zone polyline from the calculator is hatched.
            if (trapeziumPointsScaled.Count < 3)
            {
                return;
            }
            if (this.GetContour<IAcadContour>() == null)
            {
                WoGraphicContext.WoGraphicsAddHatch(trapeziumPointsScaled, OpsLayerNames.OpsSecurityCameraObservationZoneLayer, true);
                return;
            }
            foreach (Polyline3d polyline3d in observationGeometry.ObservationZones)
            {
                WoGraphicContext.WoGraphicsAddHatch(polyline3d.Vertices, OpsLayerNames.OpsSecurityCameraObservationZoneLayer, true);
            }
        }

        private void DrawCameraAngles(VideoObservationGeometry observationGeometry)
        {
            // In plan the aiming line is drawn at its full DirectionVectorLength along local X.
            // The focal point sits at x = FocalDistance, and the ray ends are flattened to z = 0.
            WoGraphicContext.WoGraphicsAddLine(new Point3d(), new Point3d(DirectionVectorLength, 0, 0),
                OpsLayerNames.OpsSecurityCameraObservationLinesLayer, true);
            var focalPoint = new Point3d(FocalDistance, 0, 0);
            foreach (Point3d point in observationGeometry.CameraAnglesCroppedByFloor)
            {
                WoGraphicContext.WoGraphicsAddLine(focalPoint, new Point3d(point.X, point.Y, 0), OpsLayerNames.OpsSecurityCameraObservationLinesLayer, true);
            }
        }

        /// <summary>
        /// Angle between the UGO rotation vector and the X axis, measured about the negative Z
        /// axis. It orients the zone calculation.
        /// </summary>
        private double CameraRotationAngle => MathUtils.AngleBetweenVectors(GetUgoRotation(), Point3d.AxeX,
            Point3d.AxeZ * -1);

        

        /// <summary>
        /// Closes the contour in the same way as the 3D trapezium: last point to first, then each
        /// point to its predecessor. Fewer than two points draw nothing.
        /// </summary>
        private void AddWoGraphicsContour(IReadOnlyList<Point3d> contour, string layerName)
        {
            if (contour.Count < 2)
            {
                return;
            }
            WoGraphicContext.WoGraphicsAddLine(contour.Last(), contour.First(), layerName, true);
            for (int i = 1; i < contour.Count; i++)
            {
                WoGraphicContext.WoGraphicsAddLine(contour[i], contour[i - 1], layerName, true);
            }
        }


        #region IOpsCurrentProvider

        /// <summary>
        /// Both currents read 0 when no record is attached.
        /// </summary>
        double ICurrentProvider.IstandBy => Db?.DutyCurrent ?? 0;
        double ICurrentProvider.Ialarm => Db?.FireCurrent ?? 0;

        #endregion

        /// <summary>
        /// Признак запитки по шлейфу.
        /// </summary>
        public bool IsTrainSupply => Db == null || Db.TrainSupply;

        /// <summary>
        /// Признак накопителя электроэнергии.
        /// </summary>
        public bool IsBatterySupply => Db?.IsBatterySupply ?? false;

        /// <summary>
        /// Признак наличия аккумуляторов.
        /// </summary>
        public bool HasBatteries => IsBatterySupply;

        /// <summary>
        /// Фиксированный id аккумулятора устройства
        /// </summary>
        [UgoProperty]
        [PropertyOrder(105)]
        [System.ComponentModel.TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
        [DynamicPropertyFilter(typeof(OpsDeviceHasBattery))]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.Battery02Name, ObjectLibOpsLocalizationDictionary.StorageBatteryCategory01,
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        public int BatteryDbId { get; set; }
        /// <summary>
        /// Накопитель электроэнергии
        /// </summary>
        public DbOpsStorageBattery Battery
        {
            get
            {
                // Returns null when no record exists for BatteryDbId or when it is not a storage
                // battery.
                var dataObj = Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId);
                return dataObj?.Object as DbOpsStorageBattery;
            }
        }
        /// <summary>
        /// Количество аккумуляторов устройства
        /// </summary>
        [DynamicPropertyFilter(typeof(OpsDeviceHasBattery))]
        [PropertyOrder(106)]
        [PropertyAttribute(ObjectLibOpsLocalizationDictionary.OpsBatteryCount01, ObjectLibOpsLocalizationDictionary.StorageBatteryCategory01,
            EditorType =
                typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        public int BatteryCount => Db.BatteryCount;

        /// <summary>
        /// Фиксированная марка устройства
        /// </summary>
        public string DbDeviceName => Db.DbName;

        /// <summary>
        /// Both PoE values are read straight from the record and need Db to be attached.
        /// </summary>
        public bool IsPoE => Db.IsPoE;
        public double PoePower => Db.PoePower;
    }
}
