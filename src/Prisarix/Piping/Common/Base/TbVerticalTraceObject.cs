/*
 * Models a vertical riser in the drawing: it stores a water system id, a mounting height and room
 * and floor markings, and holds a vertical structure of pipe joints as its children. When the
 * height changes outside serialization, the structure is rebuilt and CommonDeviceCreator is
 * notified. OnRecalcView does the same rebuild and then places the 3D center. Drawing and
 * building-model export both pair the net's main joints from IAcadNetService with the child
 * TbVerticalPipeJoint objects by index, and stop at the shorter list. The system is kept as
 * SystemId and shown by name through IWaterSystemService, which also sets the object's layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Attributes;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Heating;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.FormExtension;
using Prisarix.Piping.BuildingModel;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Forms;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.WS;
using Point3d = Prisarix.Utils.Point3d.Point3d;

namespace Prisarix.Piping.Common.Base
{
    /// <summary>
    /// Вертикальная труба, моделирующая физическую структуру.
    /// </summary>
    [NoteTable(Text = PipingCommonLocalizationDictionary.ОбъектСВертикальнойСтруктурой)]
    [PropertyGridMenuProviderAttribute(typeof(TbDevicePipeMenu))]
    [EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
    public class TbVerticalTraceObject : AcadVerticalTraceObject,
        IStructureCompose, ITubeSystem, IBuildingInfoMark, ILabeledObject,
        IAbsoluteLevelObject
    {
        /// <summary>
        /// Builds the per-joint structure objects in GenerateModelObjects, one call for each paired
        /// child joint.
        /// </summary>
        private readonly ITbVerticalTraceStructService _tbVerticalTraceStructService;
        /// <summary>
        /// Source of the main pipe's joints; graphics, model export and
        /// GetVerticalStructMainObjectJoints all read from it.
        /// </summary>
        private readonly IAcadNetService _acadNetService;
        /// <summary>
        /// Provides the symbol data; GenerateModelObjects adds the device element only when this
        /// manager returns ErrCode.Ok.
        /// </summary>
        private readonly IWoUgoManager _woUgoManager;

        /// <summary>
        /// Версия
        /// </summary>
        public const int Version = 14;

        #region Привязка к числовым значениям и помещениям

        /// <summary>
        /// Надо ли пересчитывать отметку или пользователь ввел отметку сам и конструктив не надо трогать.
        /// </summary>
        [Reflection.Property(Text = PlatformLocalizationDictionary.Отметки, Category = PlatformLocalizationDictionary.Общие)]
        [PropertyOrder(101)]
        [UgoProperty(DefValue = true)]
        public virtual bool IsDoMarking { get; set; } = true;

        /// <summary>
        /// Подбирать автоматически условное обозначение трубопровода
        /// </summary>
        [UgoProperty]
        [PropertyOrder(102)]
        [Reflection.Property(Text = PipingCommonLocalizationDictionary.ПодбиратьАвтоматическиУОТрубопровода, Category = PlatformLocalizationDictionary.Общие,
            Description = PipingCommonLocalizationDictionary.ПодбиратьАвтоматическиУсловноеОбозначениеТрубопровода)]
        public bool AllowAutoSetSystem { get; set; } = true;

        #region Markable

        /// <summary>
        /// Номер элемента в общей нумерации.
        /// </summary>
        [Markable(CaeProjectLocalizationDictionary.НомерЭлементаВОбщейНумерации)]
        public virtual string NumberInProjectMark { get; set; } = string.Empty;

        /// <summary>
        /// Номер здания.
        /// </summary>
        [Markable(CaeProjectLocalizationDictionary.НомераЗданияИлиКорпуса)]
        public string BuildingMark { get; set; } = string.Empty;

        /// <summary>
        /// Номер этажа.
        /// </summary>
        [Markable(CaeProjectLocalizationDictionary.НомерКомнатыИлиПомещения)]
        public string FloorMark { get; set; } = string.Empty;

        /// <summary>
        /// Номер помещения.
        /// </summary>
        [Markable(CaeProjectLocalizationDictionary.НомерПомещения)]
        public string RoomMark { get; set; } = string.Empty;

        /// <summary>
        /// Номер элемента в здании.
        /// </summary>
        [Markable(CaeProjectLocalizationDictionary.НомерЭлементаВЗдании)]
        public string NumberInBuildingMark { get; set; } = string.Empty;

        /// <summary>
        /// Номер элемента на этаже.
        /// </summary>
        [Markable(CaeProjectLocalizationDictionary.НомерЭлементаНаКомнате)]
        public virtual string NumberInFloorMark { get; set; } = string.Empty;

        /// <summary>
        /// Номер элемента в помещении.
        /// </summary>
        [Markable(CaeProjectLocalizationDictionary.НомерЭлементаВПомещении)]
        public string NumberInRoomMark { get; set; } = string.Empty;

        #endregion

        #region IBuildingInfoMark

        /// <summary>
        /// Контур на котором лежит объект
        /// </summary>
        IRoomContour IBuildingInfoMark.RoomObj { get; set; }

        /// <summary>
        /// Контур на котором лежит объект
        /// </summary>
        IBuildingModelFloorContour IBuildingInfoMark.FloorObj { get; set; }

        #endregion

        #endregion

        /// <summary>
        /// Конструктор.
        /// </summary>
        public TbVerticalTraceObject(IAcadNet net, IContainer container, ITbVerticalTraceStructService verticalTraceStructService)
            : base(net)
        {
            // These argument checks run before anything is resolved, so a missing service fails in
            // the constructor and not later during drawing or export.
            Guard.ThrowIf.Argument.IsNull(verticalTraceStructService, "verticalTraceStructService");
            Guard.ThrowIf.Argument.IsNull(container, nameof(container));
            Guard.ThrowIf.Variable.IsNull(verticalTraceStructService, "verticalTraceStructService");

            // Both services come from the passed container through ResolveNotNull.
            // IWaterSystemService and IDialogStack are resolved from CwPlatform at the point of
            // use instead.
            var acadNetService = container.ResolveNotNull<IAcadNetService>();

            _acadNetService = acadNetService;
            _tbVerticalTraceStructService = verticalTraceStructService;
            _woUgoManager = container.ResolveNotNull<IWoUgoManager>();
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public TbVerticalTraceObject(IAcadNet net, ITbVerticalTraceStructService verticalTraceStructService)
            : this(net, CwPlatform.ResolveNotNull<IContainer>(), verticalTraceStructService)
        {
        }

        #region Реализация AcadVerticalTraceObject

        /// <summary>
        /// Обозначение устройства
        /// </summary>
        public override string Label
        {
            // Label and TitleName hold one value. ILabeledObject.Marking forwards to Label, so all
            // three read and write the same string.
            get => TitleName;
            set => TitleName = value;
        }

        /// <summary>
        /// Высота от пола до устройства устанавливаемого
        /// </summary>
        [UgoProperty]
        [NoteField(Text = CadToolwareLocalizationDictionary.ВысотаСтояка)]
        [Obsolete]
        public override double MountingHeight
        {
            // This is an alias only. Writing it goes through the MountingHeightMm setter, so it
            // also triggers the structure rebuild and the height notification.
            get => MountingHeightMm;
            set => MountingHeightMm = value;
        }

        /// <summary>
        /// Высота от пола до устройства устанавливаемого
        /// </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.ВысотаСтояка)]
        [PropertyOrder(300)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.ВысотаMm, Category = PlatformLocalizationDictionary.Геометрия)]
        public override double MountingHeightMm
        {
            get => base.MountingHeightMm;
            set
            {
                // The value is stored first, so UpdateStructure and OnChangeHeight both see the
                // new height.
                base.MountingHeightMm = value;

                // While serialization is in progress only the value is stored. The rebuild and the
                // change notification are skipped, so loading an object does not fire these side
                // effects.
                if (SerializationInProgress)
                    return;

                UpdateStructure();
                CommonDeviceCreator.OnChangeHeight(this, value);
            }
        }

        /// <summary>
        /// The connection height is added only when there is no 3D DB view. For example, height
        /// 1200 and connection 150 give 1350 without a 3D view, and 1200 with one.
        /// </summary>
        private double MountingWithConnectionHeightMm =>
            MountingHeightMm
                + ((DbGraphicProvider?.Db3dView != null) ? 0 : ConnectionHeightMm);

        protected override void OnRecalcView()
        {
            // The structure is rebuilt before the center height is set, so the center follows the
            // current height.
            UpdateStructure();
            SetCenter3DHeight(MountingWithConnectionHeightMm);
        }

        #endregion

        /// <summary>
        /// Вернуть строку-представление абсолютной высоты устройства
        /// </summary>
        public string GetAbsoluteLevel(double zeroLevel) => HeightFormatUtils.GetFormatedAbsolutHeight(MountingHeightMm + zeroLevel);

        /// <summary>
        /// Получить высототу установки объекта по умолчанию 
        /// </summary>
        public virtual double GetDefaultMountingHeight() => 0;

        #region Отметки и верх/низ условно

        /// <summary>
        /// Низ
        /// </summary>
        [PropertyOrder(301)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Низ, Category = PlatformLocalizationDictionary.Геометрия, ReadOnly = true)]
        public override double DownHeight => Math.Round(LowEndHeightMm, 2);

        /// <summary>
        /// Верх
        /// </summary>
        [PropertyOrder(302)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Верх, Category = PlatformLocalizationDictionary.Геометрия, ReadOnly = true)]
        public override double UpHeight => Math.Round(UpEndHeightMm, 2);

        #endregion

        /// <summary>
        /// Обозначение
        /// </summary>
        [UgoProperty]
        [NoteField(Text = PlatformLocalizationDictionary.Обозначение)]
        [PropertyOrder(100)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Обозначение, Category = PlatformLocalizationDictionary.Общие)]
        public override string TitleName
        {
            get => base.TitleName;
            set => base.TitleName = value;
        }

        #region ILabeledObject

        /// <summary>
        /// This is an explicit interface member, so Marking can be reached only through
        /// ILabeledObject.
        /// </summary>
        string ILabeledObject.Marking
        {
            get => Label;
            set => Label = value;
        }

        #endregion

        /// <summary>
        /// Получить графику элементов вертикальной структуры.
        /// </summary>
        protected override List<IViewPart> GetSubObjectGraphics()
        {
            // The main pipe's joints are listed here; the joint at index idx is paired with the
            // idx-th child TbVerticalPipeJoint.
            var mainJoints = _acadNetService.GetMainObjectJoints(this);

            var verticalPipes = GetChildren<TbVerticalPipeJoint>();

            // Pairing stops at the shorter list. For example, 3 joints and 2 child pipes draw two
            // sections, and the third joint is ignored.
            var count = Math.Min(mainJoints.Count, verticalPipes.Count);

            var result = new List<IViewPart>();
            // The helper is created once per call and shared by all loop iterations when turning a
            // system name into a thread id.
            var threadIdHelper = new ThreadIdHelper();

            for (var idx = 0; idx < count; idx++)
            {
                // A joint that is not an AcadJoint is skipped. Its index is still used up, so its
                // paired child pipe is not drawn.
                var joint = mainJoints[idx] as AcadJoint;

                if (joint != null)
                {
                    // Gets this joint's connection-point index on this object, which is passed to
                    // the thread axis part.
                    var cpMainIndex = Net.WoHlGraphIterator.GetCpIndexByNode(joint.AcId, AcId);
                    // Subtracting AreaPosition gives a position relative to the object, which the
                    // view parts use.
                    var position = mainJoints[idx].Position - AreaPosition;

                    var threadId = threadIdHelper.GetThreadId(verticalPipes[idx].SystemPrp);

                    result.Add(SectionTraceViewPartCreator.CreateThreadVerticalAxe(threadId, position, cpMainIndex));

                    // The structure views start at the joint's X and Y, lowered by the
                    // mounting-plus-connection height. For example, joint Z 1350 with height 1200
                    // and connection 150 gives Z 0.
                    var pt = new Point3d(position.X, position.Y, position.Z - MountingWithConnectionHeightMm);

                    result.AddRange(AcadVerticalCanalTrace.GetStructureObject3DViews(pt, verticalPipes[idx]));
                }
            }

            // After the sections are drawn, this object's connection nodes are collected and
            // checked by ObjectLinker. This also runs when no section was drawn.
            Net.WoHlGraphIterator.GetConnectionNodes(out var connectedNodes, AcId);
            Net.ObjectLinker.CheckNodes(connectedNodes);

            return result;
        }

        /// <summary>
        /// Создать объекты модели
        /// </summary>
        public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            var buildingModelObjects = new List<IBuildingModelObject>();

            var ugoData = default(WoUgoData);
            // The device element is added only when symbol data is found. Without it, the list
            // holds only the structure objects.
            if (_woUgoManager.GetWoUgoData(AcId, out ugoData) == ErrCode.Ok)
            {
                var linkupElement = CreateDeviceModelObject(ugoData);
                // The center is the absolute position plus the height and the connection height.
                // The drawing code drops the connection height when a 3D view exists, but this
                // does not.
                linkupElement.Center = AreaPosition + new Point3d(0, 0, MountingHeightMm + ConnectionHeightMm);

                var origin = default(Point3d);
                var axisX = default(Point3d);
                var axisY = default(Point3d);
                var axisZ = default(Point3d);
                // The element's axes are copied from the object's coordinate system, so the
                // exported model keeps the object's rotation.
                GetCoordSystem(out origin, out axisX, out axisY, out axisZ);
                linkupElement.AxisX = axisX;
                linkupElement.AxisY = axisY;
                linkupElement.AxisZ = axisZ;

                buildingModelObjects.Add(linkupElement);
            }

            // The pairing here follows the same index rule and shorter-list limit as
            // GetSubObjectGraphics.
            var mainJoints = _acadNetService.GetMainObjectJoints(this);
            var verticalPipes = GetChildren<TbVerticalPipeJoint>();

            var count = Math.Min(mainJoints.Count, verticalPipes.Count);

            for (var idx = 0; idx < count; idx++)
            {
                // Only null joints are skipped here. Unlike the drawing code, any joint type is
                // accepted.
                if (mainJoints[idx] != null)
                {
                    // Each child joint is passed with its own SystemId and the joint's absolute
                    // position, with no AreaPosition offset.
                    buildingModelObjects.AddRange(_tbVerticalTraceStructService.GenerateStructureObjects(verticalPipes[idx], verticalPipes[idx].SystemId, mainJoints[idx].Position));
                }
            }

            return buildingModelObjects;
        }

        /// <summary>
        /// Создать модель устройства в на базе его УГО.
        /// </summary>
        protected virtual ElementModel CreateDeviceModelObject(WoUgoData ugoData)
        {
            var creator = new TbElementModelDwgViewCreator(ugoData);
            var element = new ElementModel(
                this,
                creator)
            {
                Layer = Layer
            };

            // The 3D view parts are added before the connection-height shift below, so that shift
            // moves all of them.
            element.ViewParts.AddRange(GetGraphic3DView());

            // Only subclasses that implement IStretchObject pass stretch sizes and a bounding box
            // to the creator.
            if (this is IStretchObject stretchObject)
            {
                creator.StretchSizeX = stretchObject.StretchSizeX;
                creator.StretchSizeY = stretchObject.StretchSizeY;
                creator.BoundBox = GetBoundBox();
            }

            var connectionHeight = ConnectionHeightMm;
            // With a connection height of 150, every part is moved down by 150. This offsets the
            // +150 already included in Center, so the parts sit at the mounting height. Values
            // within 0.00001 of zero skip the move.
            if (!connectionHeight.IsZero(0.00001))
            {
                foreach (var part in element.ViewParts)
                {
                    part.Move(0, 0, -connectionHeight);
                }
            }

            return element;
        }

        /// <summary>
        /// The structure dialog may add items to this object but not remove them or move them up or
        /// down.
        /// </summary>
        bool IStructureCompose.IsCanAddToObj => true;

        bool IStructureCompose.IsCanRemoveObj => false;

        bool IStructureCompose.IsCanUpObj => false;

        bool IStructureCompose.IsCanDownObj => false;

        /// <summary>
        /// Условное обозначение
        /// </summary>
        [NoteField(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода)]
        [PropertyOrder(101)]
        [Reflection.Property(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода, Category = PlatformLocalizationDictionary.Общие)]
        [System.ComponentModel.TypeConverter(typeof(SystemValuesProvider))]
        public string SystemPrp
        {
            // The getter looks up the name from SystemId on every read. The setter turns the name
            // into an id and then runs OnSystemIdChanges.
            get => CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemNameById(SystemId);
            set
            {
                SystemId = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemIdByName(value);
                OnSystemIdChanges();
            }
        }

        /// <summary>
        /// Значения для Условного обозначения
        /// </summary>
        public List<string> SystemPrpValues => CwPlatform.ResolveNotNull<IWaterSystemService>().GetWaterSystemNames();

        /// <summary>
        /// Идентификатор системы, которой принадлежит трубопровод.
        /// </summary>
        [UgoProperty]
        public int SystemId { get; set; }

        /// <summary>
        /// При изменении системы
        /// </summary>
        public void OnSystemIdChanges()
        {
            // The layer is set from the new system first; then CommonDeviceCreator is told the new
            // id.
            CwPlatform.ResolveNotNull<IWaterSystemService>().SetLayerForObject(this, SystemId);
            CommonDeviceCreator.OnChangeSystemId(SystemId);
        }

        /// <summary>
        /// Обработка обновления системы и толщины изоляции вертикальной структуры
        /// </summary>
        public override void OnVerticalStructUpdate(string threadId)
        {
            // No system is taken when auto-selection is off, when the object belongs to a complex,
            // when the thread id is empty, or when there are two or more child joints.
            if (!AllowAutoSetSystem)
                return;

            if (!ComplexOwnerId.IsNull)
                return;

            if (string.IsNullOrEmpty(threadId))
                return;

            var children = GetChildren<TbVerticalPipeJoint>();

            if (children.Count >= 2)
                return;
            // The name is assigned through SystemPrp, so its setter also updates SystemId, the
            // layer and the notification.
            var systemName = ThreadIdHelper.GetSystemName(threadId);

            SystemPrp = systemName;
        }

        /// <summary>
        /// Тип пользовательского идентификатора в базе данных
        /// </summary>
        public virtual Type UserDbIdType => EmptyDbRef().GetType();

        /// <summary>
        /// The tooltip shows the symbol type text, the designation and the mounting height in mm.
        /// </summary>
        protected override string GetTooltipString() =>
            string.Format(
                PipingCommonLocalizationDictionary._0___1__ВысотаУстановки_2_.GetLocalizedString<PipingCommonLocalizationDictionary>(),
                UgoTypeAttribute.GetText(this), TitleName, MountingHeightMm);

        /// <summary>
        /// For example, system "A" and designation "B" give "A &gt; B".
        /// </summary>
        public string GetNetObjectDescription() => $"{SystemPrp} > {TitleName}";

        /// <summary>
        /// Получить присоединенные к главной трубе труб.
        /// </summary>
        public override List<IJointObject> GetVerticalStructMainObjectJoints()
        {
            // Returns the same joint list used for drawing and export, so callers see the same
            // joint order.
            return _acadNetService.GetMainObjectJoints(this);
        }

        /// <summary>
        /// Тип стыка для вертикальной структуры
        /// </summary>
        public override Type VerticalStructJointType => typeof(TbVerticalPipeJoint);

        /// <summary>
        /// Тип участка для вертикальной структуры
        /// </summary>
        public override Type VerticalStructSegmentType => typeof(TbVerticalPipePart);

        /// <summary>
        /// Тип элемента вертикальной структуры, представляющий собой муфту
        /// </summary>
        public override Type VerticalStructLinkupType => typeof(TbVerticalPipeLinkup);

        /// <summary>
        /// Тип отрезка вертикальной структуры
        /// </summary>
        public override Type VerticalStructCuttingSegmentType => typeof(TbVerticalCuttingPipePart);

        /// <summary>
        /// Тип объекта вертикальной структуры, представляющего собой потребителя, запитанного снизу
        /// </summary>
        public override Type VerticalStructConsumerType => typeof(TbVerticalPipeConsumer);

        /// <summary>
        /// Резолвер для проверки наличия горизонтальной трассы этой же системы
        /// </summary>
        public override IVerticalStructHorizontalTraceResolver HorizontalTraceResolver => PipeVerticalStructHorizontalTraceResolver.Instance;

    }
}
