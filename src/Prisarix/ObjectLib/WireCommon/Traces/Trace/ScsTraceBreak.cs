/*
 * Represents a break point on a cable trace that keeps its own cable segments and grooming data.
 * The constructor wires up two helpers. Cable bookkeeping goes to a WireSegmentsContainer, and
 * bundling goes to a WireGroomer. The property page, canal resources and grooming recalculation go
 * through a ScsCanalTraceWrapper, which is created on first use. Length is kept in the base class
 * and shown in the tooltip as is. The property grid shows it divided by 1000 and rounded.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils.Point3d;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Acad.Objects;
using Prisarix.Extensions;
using Prisarix.CAE.TraceBreak;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace
{
    /// <summary>
    /// The UgoType attribute records the Version constant declared below, so raising that constant
    /// changes the version stored for this type.
    /// </summary>
    [SpecTableRootAttribute]
    [UgoTypeAttribute((int)ScsDevices.ScsTraceBreak, Text = WireCommonLocalizationDictionary.Ky_ScsTrace, Version = ScsTraceBreak.Version)]
    [TraceBreaksNamesCacheAttribute]
    [NoteTableAttribute(Text = WireCommonLocalizationDictionary.Ky_ScsTrace)]
    [CategoryOrdersAttribute(PlatformLocalizationDictionary.Nd_Info, 0, WireCommonLocalizationDictionary.Ky_ScsObjects, 1)]
    public sealed class ScsTraceBreak : Prisarix.CAE.TraceBreak.TraceBreak, IScsWireTraceSegment, ISaveObject, INetObject, IPortSlave, ICustomPropetyPage, ITraceObject
    {
        #region Fields

        /// <summary>
        /// трассируемый объект
        /// </summary>
        private readonly WireGroomer _groomer;

        /// <summary> Ресурс состояния трассируемых кабелей</summary>
        private ScsCanalTraceWrapper<ScsTraceBreak> _knsWrapper;
        #endregion

        #region Constants
        /// <summary>
        /// This is separate from the Version constant on ScsTraceWireBlocker, even though the two
        /// currently hold the same value.
        /// </summary>
        public const int Version = 3;
        #endregion

        #region Constructors
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="net">система</param>
        public ScsTraceBreak(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<ITraceBreaksNamesCache>())
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="net">система</param>
        /// <param name="traceBreaksNamesCache"></param>
        public ScsTraceBreak(IAcadNet net, ITraceBreaksNamesCache traceBreaksNamesCache) : base(net, traceBreaksNamesCache)
        {
            // These guards run only after the base constructor has already received the same
            // arguments, because a constructor initializer executes before the body.
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            Guard.ThrowIf.Argument.IsNull(traceBreaksNamesCache, nameof(traceBreaksNamesCache));

            // SlaveName and SlaveDbName both return this localized title, so the name stored in
            // the database follows the active language.
            TitleName = WireCommonLocalizationDictionary.Sys_ScsTrace.GetLocalizedString();
            IsSlave = true;

            // WireSegmentContainer is a get-only auto-property, so it can be set only here. Both
            // helpers receive this instance as their owner.
            WireSegmentContainer = new WireSegmentsContainer(this);
            _groomer = new WireGroomer(this);
        }
        /// <summary>
        /// This value is localized once, when the type is initialized. It is used only as the tab
        /// name handed to KnsWrapper.
        /// </summary>
        private static readonly string TabName = WireCommonLocalizationDictionary.Sys_ScsTrace.GetLocalizedString();
        #endregion

        #region Implementation of ITraceObject

        /// <summary>
        /// Перечень сегментов трассы
        /// </summary>
        public List<ITraceSegment> Segments => ContentList.OfType<ITraceSegment>().ToList();
        #endregion

        #region Overrides of TraceBreak

        /// <summary>
        /// Получить тултип объекта
        /// </summary>
        /// <returns>Возвращает тултип объекта</returns>
        protected override string GetTooltipString()
        {
            // The first line holds the formatted Name followed by '\n'. The cable tooltip is
            // inserted only when it is non-empty, with Environment.NewLine on each side.
            var str = WireCommonLocalizationDictionary.LenFormat.GetLocalizedString().Fmt(Name) + '\n';
            var strWireSegmentTooltip = WireSegmentContainer.CableTooltip;
            if (!string.IsNullOrEmpty(strWireSegmentTooltip))
                str += Environment.NewLine + strWireSegmentTooltip + Environment.NewLine;

            // The raw Length is used here, not LengthInMeters. The tooltip therefore shows the
            // unrounded value that DoubleParser formats.
            str += PlatformLocalizationDictionary.Tip_SizeFormat.GetLocalizedString().Fmt(DoubleParser.ToString(Length, null));
            return str;
        }
        #endregion

        #region Implementation of IPortSlave

        /// <summary>
        /// Имя трассы как объекта хранения
        /// </summary>
        public string SlaveName => TitleName;

        /// <summary>
        /// Записывемое имя в бд
        /// </summary>
        public string SlaveDbName => TitleName;

        /// <summary>
        /// The trace itself is returned as the storage owner.
        /// </summary>
        public object SlaveOwner => this;
        #endregion

        #region Overrides of BoMObject

        /// <summary>
        /// The text colour is always black, whatever the base class would return.
        /// </summary>
        public override CwColor TextColor => CwColors.Black;
        #endregion

        #region Implementation of IExVisibleShape

        [PropertyOrder(110)]
        [Property(Category = PlatformLocalizationDictionary.Nd_Info, Text = PlatformLocalizationDictionary.Ky_Len)]
        public double LengthInMeters
        {
            // Length is divided by 1000 and rounded to two decimals, so 12346 reads as 12.35. The
            // setter multiplies by 1000 without rounding, so a value that is written and then read
            // back may come out rounded.
            get => Math.Round(Length / 1000, 2);
            set => Length = value * 1000;
        }
        #endregion

        /// <summary> Коллекция сегментов кабелей и соответствующих им портов</summary>
        [NoteField(Text = WireCommonLocalizationDictionary.Ky_Cable)]
        public WireSegmentsContainer WireSegmentContainer { get; }

        #region Implementation of IWireTraceSegment

        /// <summary> Пользовательские кабели </summary>
        [UgoProperty(PrpType = PropertyType.TableType, ItemType = typeof(ScsCustomUserCable))]
        public List<ScsCustomUserCable> UserCables => WireSegmentContainer.UserCables;

        /// <summary> Объёмы каналов </summary>
        [UgoProperty(PrpType = PropertyType.TableType, ItemType = typeof(ScsCanalVolume))]
        public List<ScsCanalVolume> CanalVolumes => WireSegmentContainer.CanalVolumes;

        /// <summary>
        /// Like the neighbouring tables, this list is returned straight from the container.
        /// </summary>
        [UgoProperty(PrpType = PropertyType.TableType, ItemType = typeof(ScsCanalSpace))]
        public List<ScsCanalSpace> CanalSpaces => WireSegmentContainer.CanalSpaces;

        /// <summary> Маршруты кабелей</summary>
        [UgoProperty(PrpType = PropertyType.TableType, ItemType = typeof(ScsSegmentCable))]
        public List<ScsSegmentCable> RouteCables => WireSegmentContainer.RouteCables;

        /// <summary>
        /// Сброс сегментов п назначению применения (из ОП, для ОП, в отдельно стоящие ОП) и типу прикладного сегмента
        /// </summary>
        /// <param name="appType">Назначение применения</param>
        /// <param name="conType">Тип прикладного сегмента</param>
        public void Reset(ApplicationTypeEnum appType, CableTypeEnum conType)
        {
            // Resetting is filtered by application type and cable type inside the container.
            WireSegmentContainer.Reset(appType, conType);
        }

        /// <summary>
        /// Очистка сегментов п назначению применения (из ОП, для ОП, в отдельно стоящие ОП) и типу прикладного сегмента
        /// </summary>
        /// <param name="appType">Назначение применения</param>
        /// <param name="conType">Тип прикладного сегмента</param>
        public void Clear(ApplicationTypeEnum appType, CableTypeEnum conType)
        {
            // Only the segments matching both appType and conType are cleared. The parameterless
            // Clear below hands the whole job to the container and returns its result.
            WireSegmentContainer.Clear(appType, conType);
        }

        /// <summary>
        /// Пересчёт группировки связей в кнс ресурсах
        /// </summary>
        public void UpdateGrooming() => KnsWrapper.UpdateGrooming();

        /// <summary>
        /// Очистка
        /// </summary>
        /// <returns></returns>
        public bool Clear() => WireSegmentContainer.Clear();

        /// <summary>
        /// Создание и добавление нового кабеля
        /// </summary>
        /// <returns>Созданный кабель</returns>
        public ScsSegmentCable AppendCable(CableSettings cableSettings)
        {
            // The container creates the cable from cableSettings and returns it.
            return WireSegmentContainer.AppendCable(cableSettings);
        }

        /// <summary>
        /// A user cable is identified by application type, cable type and the pair of connector
        /// ids.
        /// </summary>
        public void AppendUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.AppendUserCable(appType, conType, masterId, outId);
        }

        /// <summary>
        /// Получить пользовательский кабель по основному и связанному соединителеям и назначения
        /// </summary>
        /// <param name="appType">Тип использования трассы (внутри КС, между КС, между блоками БУПС)</param>
        /// <param name="conType">Тип прикладных сегментов (Кабель низковольный, кабель высоковольтный, волоконно-оптический)</param>
        /// <param name="masterId">основной соединитель</param>
        /// <param name="outId">связанный соединитель</param>
        /// <returns></returns>
        public ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            // The lookup uses the same four-part key that AppendUserCable and RemoveUserCable use.
            var cable = WireSegmentContainer.GetUserCable(appType, conType, masterId, outId);
            if (cable != null)
            {
                // Every successful lookup stamps the cable with this trace's AcId, so the returned
                // cable points back to this segment. When nothing is found, null is returned
                // unchanged.
                cable.SegId = AcId;
            }

            return cable;
        }

        public void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.RemoveUserCable(appType, conType, masterId, outId);
        }

        /// <summary>
        /// index and toSingleCables are passed on to the container untouched.
        /// </summary>
        public IReadOnlyList<ScsSegmentCable> GetAllSegmentCables(int index, bool toSingleCables)
        {
            return WireSegmentContainer.GetAllSegmentCables(index, toSingleCables);
        }

        /// <summary>
        /// This property returns the groomer's current item without recalculating it. DoGrooming
        /// below recalculates it.
        /// </summary>
        public GroomingItem GroomingItem => _groomer.GroomingItem;

        /// <summary>
        /// DoGrooming and GetGroomingCableGroups both use GroomingParameters.Default, so both are
        /// computed with the same settings.
        /// </summary>
        public GroomingItem DoGrooming() => _groomer.DoGrooming(GroomingParameters.Default);

        public List<GroomingCableGroup> GetGroomingCableGroups() => _groomer.GetGroomingCableGroups(GroomingParameters.Default);

        [UgoProperty]
        public ScsCableVolumeAttachment CableVolumeAttachment
        {
            // The attachment is stored in the groomer, not on the trace.
            get => _groomer.CableVolumeAttachment;
            set => _groomer.CableVolumeAttachment = value;
        }
        #endregion

        #region Implementation of ICableObject

        /// <summary>
        /// Canal comes from the container and may be null. GroupSegments checks it for that.
        /// </summary>
        public IScsCanal Canal => WireSegmentContainer.Canal;
        /// <summary>
        /// The wrapper is built on first access with this trace and TabName. UpdateGrooming and the
        /// custom property page both go through it.
        /// </summary>
        [SubProperty]
        public ScsCanalTraceWrapper<ScsTraceBreak> KnsWrapper => _knsWrapper ?? (_knsWrapper = new ScsCanalTraceWrapper<ScsTraceBreak>(this, TabName));

        #endregion

        /// <summary>
        /// The before-show and after-show hooks do nothing, and DoAction always reports false.
        /// </summary>
        void ICustomPropetyPage.BeforShowPropPage() { }

        void ICustomPropetyPage.AfterShowPropPage() { }

        bool ICustomPropetyPage.DoAction() { return false; }

        /// <summary>
        /// Returning true makes the page reached through ShowProprtyPage take the place of the
        /// standard one.
        /// </summary>
        bool ICustomPropetyPage.IsOwnPropertyPage() => true;

        void ICustomPropetyPage.ShowProprtyPage() => KnsWrapper.ShowProprtyPage();

        /// <summary>
        /// A fresh empty list is returned when there is no canal. Otherwise the list holds the
        /// canal's ElGroupSegment children.
        /// </summary>
        [SpecField(Text = WireCommonLocalizationDictionary.Ky_ElGroupSegmentList)]
        public List<ElGroupSegment> GroupSegments => Canal == null ? new List<ElGroupSegment>() : Canal.GetChildren<ElGroupSegment>();

        /// <summary>
        /// Each time the view is recalculated, the centre height is set to the Z coordinate of the
        /// trace position for this object.
        /// </summary>
        protected override void OnRecalcView()
        {
            // The position is taken from AcadTrace for this object.
            var point = AcadTrace.GetPositionOnTrace(this);
            SetCenter3DHeight(point.Z);
        }
    }
}
