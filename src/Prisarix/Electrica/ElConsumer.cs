/*
 * Base class for electrical consumers on a drawing. It finds the feeder, switch section, socket
 * and cable a consumer is attached to through the master of each slave child. It turns those links
 * into marking strings, tooltip text and phase settings. It builds the list of phase and earth
 * threads the consumer needs, adding the threads of consumers fed onward through its outgoing
 * cable, and caches that list until ClearPhaseThreads is called. Nominal power and current are
 * totals over GetConsumerData. The flexible busbar group is looked up by GxId through an
 * IGxlSetter that every instance shares.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Electrica.Checks;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using static Prisarix.ObjectLib.ESN.Equipment.Consumer.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.ESN.Equipment.Fiders;
using static Prisarix.ObjectLib.ESN.Equipment.Fiders.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Equipment;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;
using Prisarix.ObjectLib.ESN.Equipment.Consumer.PropertyVisible;
using Prisarix.ObjectLib.ESN.Equipment.Fiders.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Platform.Platform;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Derived types must supply ActualPoleCount and ConsumerSeries. ActualPoleCount drives both
    /// the phase setter and the phase-count display.
    /// </summary>
    [NoteTable(Text = PlatformLocalizationDictionary.ElectricityCommon)]
    public abstract class ElConsumer : CaeConsumer,  IFiderObject, IWireThreadObject, IPortSlave, IElCurrentObject, IElConsumer, IGetFider, ITrainSupport
    {
        #region Fields

        /// <summary>
        /// Static, so all consumers share one setter. Each constructor run overwrites it with the
        /// one from the container it was given.
        /// </summary>
        protected static IGxlSetter _gxSetter;
        private readonly IElEarthingService _elEarthingService;
        private readonly IElSwitchCableSupplyModeService _elSwitchCableSupplyModeService;
        public const int Version = 18;

        #endregion Fields

        #region Methods

        /// <summary>
        /// A null PhaseThreads makes the first read of RequiredPhaseThreads build the list.
        /// Services come from the given container and are kept for the object's lifetime.
        /// </summary>
        protected ElConsumer(IAcadNet net, IContainer container) : base(net, container)
        {
            PhaseThreads = null;
            IsSlave = true;
            _elEarthingService = container.Resolve<IElEarthingService>();
            _elSwitchCableSupplyModeService = container.Resolve<IElSwitchCableSupplyModeService>();
            _gxSetter = container.Resolve<IGxlSetter>();
        }

        /// <summary>
        /// Convenience overload that takes the container registered on the platform, then runs the
        /// main constructor.
        /// </summary>
        protected  ElConsumer(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        /// <summary>
        /// Compared with PhaseCountEnum.ONE and PhaseCount2 in the PhaseValPrp setter and in
        /// PhaseCountPrp.
        /// </summary>
        public abstract PhaseCountEnum ActualPoleCount();

        public abstract string ConsumerSeries { get; }

        #endregion Methods

        #region Properties

        #region MarkableProperty

        [Markable(WireCommonLocalizationDictionary.PositionOfAssembly)]
        [NoteField(Text = WireCommonLocalizationDictionary.PositionOfAssembly)]
        public string MarkBoardPosition
        {
            get
            {
                // Uses the Marking of the feeder's main owner, but only when that owner is an
                // ILabeledObject. With no feeder or an unlabeled owner, the localized NoData text
                // is shown.
                var labelObj = (GetFider()?.MainOwner as ILabeledObject);
                return labelObj == null ? WireCommonLocalizationDictionary.NoData.GetLocalizedString() : labelObj.Marking;
            }
        }

        [Markable(WireCommonLocalizationDictionary.FiderGroupNumber)]
        [NoteField(Text = WireCommonLocalizationDictionary.FiderGroupNumber)]
        public string MarkGroupNumber
        {
            get
            {
                var fider = GetFider();
                // Falls back to NoData only when there is no feeder. A null GroupNumber is passed
                // through unchanged.
                return fider == null ? WireCommonLocalizationDictionary.NoData.GetLocalizedString() : fider.GroupNumber;
            }
        }

        [Markable(WireCommonLocalizationDictionary.FiderGroupNumberAndFiderLabel)]
        [NoteField(Text = WireCommonLocalizationDictionary.FiderGroupNumberAndFiderLabel)]
        public string MarkGroupLabel
        {
            get
            {
                var fider = GetFider();
                // Unlike MarkGroupNumber, a feeder whose Label is null also yields NoData.
                return fider?.Label ?? WireCommonLocalizationDictionary.NoData.GetLocalizedString();
            }
        }

        [Markable(WireCommonLocalizationDictionary.LoadGroupDescription)]
        [NoteField(Text = WireCommonLocalizationDictionary.LoadGroupDescription)]
        public string MarkGroupName
        {
            get
            {
                var fider = GetFider();
                return fider?.UserDescription ?? WireCommonLocalizationDictionary.NoData.GetLocalizedString();
            }
        }

        [Markable(WireCommonLocalizationDictionary.ConsumerNumberInGroup)]
        [NoteField(Text = WireCommonLocalizationDictionary.ConsumerNumberInGroup)]
        public string NumberInGroup
        {
            get
            {
                var fider = GetFider();
                if (fider == null)
                    return WireCommonLocalizationDictionary.NoData.GetLocalizedString();
                // Position of this consumer among the feeder's slaves of the same runtime type,
                // zero-based, so index 2 shows as "3". -1 means not found and shows NoData.
                var index = fider.GetSlaveTypeIndex(GetType(), this);
                return index == -1 ? WireCommonLocalizationDictionary.NoData.GetLocalizedString() : (index + 1).ToString();
            }
        }

        #endregion

        #region IDraft Members

        [Reflection.PropertyOrder(110)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.ImageVisibility, Category = PlatformLocalizationDictionary.SchemeViewCategory)]
        [UgoProperty(DefValue = true)]
        public override bool IsDoMarking { get; set; } = true;

        public string MarkType
        {
            // Null unless the concrete type also implements IElLoadingEq and has technical
            // equipment properties.
            get { return (this as IElLoadingEq)?.TechEquipPrp?.MarkType; }
        }


        public override string Category
        {
            get { return LocalizationManager.Localize(PlatformLocalizationDictionary.ElectricityCommon); }
        }

        #endregion

        #region IWireThreadObject Members

        #region Импортировать тросы
        [UgoProperty]
        public int GxId { get; set; } = -1;

        private bool HasMasterObj
        {
            get
            {
                // Only the first ElFiderSlave found in ContentList is checked. Without one the
                // result is false.
                foreach (var obj in ContentList)
                {
                    var ctrl = obj as ElFiderSlave;
                    if (ctrl != null)
                    {
                        return ctrl.Master != null;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Green when that feeder slave has a master, magenta otherwise.
        /// </summary>
        CwColor IPortSlave.TextColor { get { return HasMasterObj ? CwColors.Green : CwColors.Magenta; } }
        /// <summary>
        /// Cache for RequiredPhaseThreads. Null means it has to be rebuilt on the next read.
        /// </summary>
        private List<ElPhaseThread> PhaseThreads { get; set; } 

        void IWireThreadObject.ClearPhaseThreads()
        {
            // Forces the next read of RequiredPhaseThreads to rebuild the list from the current
            // links and phases.
            PhaseThreads = null;
        }

        /// <summary>
        /// Count of extra threads of the feeder's phase. They get thread ids 1 to n after the main
        /// one.
        /// </summary>
        protected virtual int AdditionalPhaseThreads()
        {
            return 0;
        }

        List<ElPhaseThread> IWireThreadObject.RequiredPhaseThreads
        {
            get
            {
                // The cached list is returned as is, even if links have changed since it was
                // built. Callers must clear it first.
                if (PhaseThreads != null)
                {
                    return PhaseThreads;
                }

                var resoult = new ElPhaseThreadColl();
                GlobalId masterBridgeId = new GlobalId();
                // A linked switch section is the preferred source of the phase threads (the
                // bridge).
                var masterSwitchSect = GetSwitchSec();
                if (masterSwitchSect != null)
                {
                    masterBridgeId = masterSwitchSect.AcId;
                }

                var fider = GetFider();
                // With no feeder an empty list is returned and not cached, so every later read
                // tries again.
                if (fider == null)
                {
                    return resoult.PhaseThreads;
                }
                var masterId = fider.AcId;

                // With no switch section, the feeder itself becomes the bridge source.
                if (masterBridgeId.IsNull)
                {
                    masterBridgeId = fider.AcId;
                }

                //Если нулевой объект
                if (masterBridgeId.IsNull)
                {
                    // Also returned without caching when the bridge id is null.
                    return resoult.PhaseThreads;
                }

                // When the consumer sits on a cable, the cable's parent becomes the master (and
                // the bridge when there is no section), and the cable id is recorded.
                var cableslave = GetChild<ScsCableSlave>();

                GlobalId cabelId = new GlobalId();
                if (cableslave?.Master != null)
                {
                    if (masterSwitchSect == null)
                        masterBridgeId = cableslave.Master.ParentObject.AcId;

                    cabelId = cableslave.Master.AcId;
                    masterId = cableslave.Master.ParentObject.AcId;
                }


                //находим кабель в секции
                if (masterSwitchSect != null && _elSwitchCableSupplyModeService.SwitchSupplyMode ==
                    ElSwitchCableSupplyMode.IndepandentlyOnAutomat &&
                    masterSwitchSect.MainAcadNodeOwner is ElSwitch)
                {
                    var cableOut = masterSwitchSect.GetChild<ScsCableOut>();
                    if (cableOut != null)
                    {
                        cabelId = cableOut.AcId;
                        masterId = masterSwitchSect.AcId;
                    }
                }



                // Three cases. If the feeder and the consumer both have no phase, threads A, B and
                // C are added. A consumer phase on a phaseless feeder adds that single phase. A
                // feeder phase always wins, e.g. phase B with AdditionalPhaseThreads 2 gives B,
                // B#1 and B#2.
                if (fider.PhaseVal == ElPhaseEnum.NotDefine)
                {
                    if (PhaseVal == ElPhaseEnum.NotDefine)
                    {
                        resoult.AppendThread(new ElPhaseThread(masterBridgeId, cabelId, ThreadLabel.A));
                        resoult.AppendThread(new ElPhaseThread(masterBridgeId, cabelId, ThreadLabel.B));
                        resoult.AppendThread(new ElPhaseThread(masterBridgeId, cabelId, ThreadLabel.C));
                    }
                    else
                    {
                        resoult.AppendThread(new ElPhaseThread(masterBridgeId, cabelId, ThreadTypeConverter.GetThreadType(PhaseVal)));
                    }
                }
                else
                {
                    resoult.AppendThread(new ElPhaseThread(masterBridgeId, cabelId, ThreadTypeConverter.GetThreadType(fider.PhaseVal)));
                    // AdditionalPhaseThreads is called again on every loop pass, so an override
                    // should return a stable value.
                    for (var i = 0; i < AdditionalPhaseThreads(); i++)
                    {
                        resoult.AppendThread(new ElPhaseThread(masterBridgeId, cabelId, ThreadTypeConverter.GetThreadType(fider.PhaseVal), i+1));
                    }    
                }
                

                // Earth threads use the master source, not the bridge. Their choice depends on how
                // many phase threads were added above.
                AddEarthThread(resoult, masterId, cabelId);
                // Consumers fed onward through this consumer's own outgoing cable add their
                // threads too, so the incoming cable carries the whole chain.
                var cableOutTrace = GetChild<ScsCableOut>();
                if (cableOutTrace != null)
                {
                    AddPhaseThreadsFromCabelSlaves(cableOutTrace, resoult, cabelId, masterBridgeId, masterId);
                }

                // Cached only after a full build. The early returns above skip this.
                PhaseThreads = resoult.PhaseThreads;
                return PhaseThreads;
            }
        }

       
        protected void AddEarthThread(ElPhaseThreadColl reqThreads, GlobalId masterEarthId, GlobalId cabelId)
        {
            List<ThreadLabel> earthThread = null;
            // Only a consumer with no fixed phase and no working N asks for the earth set without
            // N. If that returns null, the regular earth set is used.
            if (PhaseVal == ElPhaseEnum.NotDefine && !HasWorkN())
            {
                earthThread = _elEarthingService.GetThreadEarthWithoutN(reqThreads.PhaseThreads.Count, EarthingMode, true);                
            }

            if (earthThread == null)
            {
                // Passes the number of threads collected so far, together with the consumer's
                // EarthingMode.
                earthThread = _elEarthingService.GetThreadEarth(reqThreads.PhaseThreads.Count, EarthingMode, true);
            }

            foreach (var threadLabel in earthThread)
            {
                reqThreads.AppendThread(new ElPhaseThread(masterEarthId, cabelId, threadLabel));
            }
        }

        /// <summary>
        /// Always true here, so the base class always takes the regular GetThreadEarth path.
        /// Derived types can return false to reach the variant without N.
        /// </summary>
        protected virtual  bool HasWorkN()
        {
            return true;
        }
 

        private void AddPhaseThreadsFromCabelSlaves(ScsCableOut cableOut, ElPhaseThreadColl phaseThreads, GlobalId cabelId, GlobalId masterId, GlobalId masterEathId)
        {
            // No consumers downstream, so nothing is added.
            if (cableOut.SlaveList.Count == 0)
            {
                return;
            }
            foreach (var slave in cableOut.SlaveList)
            {                
                // Slaves that are not ScsCableSlave, or whose owner is not an ElConsumer, give
                // null here and are skipped.
                var csable = slave.RefObject as ScsCableSlave;
                IWireThreadObject csableConsumer = ((IPortSlave)csable)?.SlaveOwner as ElConsumer;
                if (csableConsumer != null)
                {                   
                    // Reading the downstream consumer's list may build and cache that list,
                    // recursing further along the chain.
                    foreach (var thread in csableConsumer.RequiredPhaseThreads)
                    {                        
                        // A new thread is made each time, so the downstream consumer's cached
                        // threads are never changed.
                        var newThread = new ElPhaseThread(thread.SourceId, thread.CabelId, thread.Phase, thread.ThreadId);
                        // Threads the downstream consumer sources from this consumer are moved up
                        // one level. Labels with Id 3, 4 or 5 move to the earth source, the one
                        // AddEarthThread used; all others move to the bridge source.
                        if (thread.SourceId == AcId)
                        {
                            switch (thread.Phase.Id)
                            {
                                case 3:
                                case 4:
                                case 5:
                                    newThread.SourceId = masterEathId;
                                    break;
                                default:
                                    newThread.SourceId = masterId;
                                    break;
                            }

                        }
                        // Every copied thread is reassigned to the cable that feeds this consumer.
                        newThread.CabelId = cabelId;
                        phaseThreads.AppendThread(newThread);

                    }
                }
            }            
        }
        #endregion

        #region Link


        public ElSwitchSection GetSwitchSec()
        {
            // Null when there is no ElSectionSlave child, it has no master, or the master is not
            // an ElSwitchSection.
            var slave = (GetChild<ElSectionSlave>());
            return slave?.Master as ElSwitchSection;
        }

        public IElFider GetFider()
        {
            // Central link used by marking, tooltip, phase and thread logic. Null when the
            // ElFiderSlave child is missing, has no master, or the master is not an IElFider.
            return (GetChild<ElFiderSlave>())?.Master as IElFider;
        }


        public ElSocket GetSocket()
        {
            // The socket is the parent object of the socket slave's master, not the master itself.
            return (GetChild<ElSocketSlave>())?.Master?.ParentObject as ElSocket;
        }

        #endregion Link


        #region Совместимость Цаэ

        /// <summary>Возвращает объект фидера, к которому подключен объект.</summary>
        ICaeFider IFiderObject.GetFider()
        {
            // Returns the same object as the public GetFider, seen through the ICaeFider
            // interface.
            return GetFider();
        }
        #endregion

        #endregion

        #region Ports

        /// <summary> Сформировать описание объекта для подсказки.</summary>
        protected string GetMasterTooltip()
        {
            var fider = GetFider();
            var resoult = new StringBuilder();
            // Without a feeder the tooltip shows only the phase count. With one it shows the
            // board, the feeder title and the phase letters.
            if (fider == null)
            {
                resoult.AppendLine();
                resoult.AppendFormat(ElsLocalizationDictionary.PhaseCount.GetLocalizedString(),PhaseCountPrp);
            }
            else
            {
                resoult.AppendLine();
                resoult.AppendFormat( ElsLocalizationDictionary.Board.GetLocalizedString(), fider.MainOwner.TitleName);
                resoult.AppendLine();
                resoult.AppendLine(fider.TitleName);

                resoult.Append(ElsLocalizationDictionary.Phase.GetLocalizedString());
                switch (PhaseValPrp)
                {
                    // An unset phase on a phaseless feeder prints all three letters, "ABC".
                    case ElPhaseEnum.NotDefine:
                        resoult.Append("ABC");
                        break;
                    case ElPhaseEnum.A:
                        resoult.Append("A");
                        break;
                    case ElPhaseEnum.B:
                        resoult.Append("B");
                        break;
                    case ElPhaseEnum.C:
                        resoult.Append("C");
                        break;
                }
            }
            return resoult.ToString();
        }

        #endregion

        #region Marking

        [UgoProperty]
        public ElPhaseEnum PhaseVal
        {
            get
            {
                // A strict single-phase consumer reports A while its stored phase is unset. The
                // stored field itself stays NotDefine.
                if (IsOnePhaseStrictConsumer() && _phaseVal == ElPhaseEnum.NotDefine)
                {
                    return ElPhaseEnum.A;
                }
                return _phaseVal;
            }
            set
            {
                _phaseVal = value;
            }
        }

        /// <summary>
        /// False here, so the base class returns the stored phase unchanged.
        /// </summary>
        protected  virtual bool IsOnePhaseStrictConsumer()
        {
            return false;
        }

        private ElPhaseEnum _phaseVal;

        /// <summary>
        /// Shown only while the consumer is attached to a feeder, as chosen by the dynamic filter.
        /// </summary>
        [Reflection.PropertyOrder(205)]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.InArcWire, Category = ElsLocalizationDictionary.OtherConsumerCategory)]
        [DynamicPropertyFilter(typeof(ConsumerAttachedToFider))]
        public ElPhaseEnum PhaseValPrp
        {
            get
            {
                var fider = GetFider();
                if (fider == null)
                {
                    // With no feeder the raw field is returned, without the strict single-phase
                    // default to A.
                    return _phaseVal;
                }
                //потребитель подключен к  трехфазному фидеру, его фаза может быть не определена(все фазы) или определена 
                if (fider.PhaseVal == ElPhaseEnum.NotDefine)
                {
                    // A phaseless feeder lets the consumer choose its own phase, e.g. A on a
                    // three-phase group.
                    return PhaseVal;
                }
                return fider.PhaseVal;
            }
            set
            {                
                var fider = GetFider();
                if (fider == null)
                {
                    // Assignments are dropped while there is no feeder.
                    return;
                }

                if (fider.PhaseVal == ElPhaseEnum.NotDefine)
                {
                    // The busbar group is refreshed before the pole count is checked.
                    UpdateConsumerGxAndRtm();

                    // A two-pole consumer is always reset to no phase, whatever value was
                    // assigned.
                    if (ActualPoleCount() == PhaseCountEnum.PhaseCount2)
                    {
                        _phaseVal = ElPhaseEnum.NotDefine;
                    }
                    // A single-pole consumer takes only a concrete phase. Assigning NotDefine
                    // leaves the old phase in place.
                    if (ActualPoleCount() == PhaseCountEnum.ONE && value != ElPhaseEnum.NotDefine)
                        _phaseVal = value;
                }
                else
                {
                    // A phased feeder forces its own phase and ignores the assigned value.
                    _phaseVal = fider.PhaseVal;
                }

            }
        }

        /// <summary>
        /// Shown only while the consumer is not attached to a feeder.
        /// </summary>
        [Reflection.PropertyOrder(205)]
        [DynamicPropertyFilter(typeof(ConsumerNotAttachedToFider))]
        [Reflection.Property(Text = ElsLocalizationDictionary.PhaseCount, Category = ElsLocalizationDictionary.OtherConsumerCategory, ReadOnly = true)]
        public string PhaseCountPrp
        {
            get
            {
                UpdateConsumerGxAndRtm();               
                   
                // Only ONE maps to the single-phase text. Every other count shows the two-phase
                // text.
                switch (ActualPoleCount())
                {
                    case PhaseCountEnum.ONE:
                        return ElsLocalizationDictionary.Phase1.GetLocalizedString();
                    case PhaseCountEnum.PhaseCount2:
                        return ElsLocalizationDictionary.Phase2.GetLocalizedString();                    
                    default:
                        return ElsLocalizationDictionary.Phase2.GetLocalizedString();
                }                                                                
            }
        }
        #endregion

        #region ITrainSupport members

        public override bool IsTrainMaster
        {
            // Consumers never lead a train.
            get { return false; }
        }

        [Reflection.PropertyOrder(202)]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.CircuitNominalActiveLoad, Category = ElsLocalizationDictionary.OtherConsumerCategory, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(ConsumerUserLoadingAssignmentByTechnicalEquipment))]
        [NoteField(Text = WireCommonLocalizationDictionary.CircuitNominalActiveLoad)]
        public double ConsumerPnom
        {
                // Sum over all consumer data entries, rounded to 3 decimals.
                get { return Math.Round(GetConsumerData().Sum(data => data.Pnom), 3); }
        }

        [Reflection.PropertyOrder(203)]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.CircuitNominalCurrent, Category = ElsLocalizationDictionary.OtherConsumerCategory, ReadOnly = true)]
        public double ConsumerInom
        {
            get
            {
                var dataColl = GetConsumerData();
                double result = 0;
                foreach (var data in dataColl)
                {
                    var phaseCount = PhaseCountEnum.ONE;
                    // An entry with no phase counts as two-phase in the current formula, and an
                    // entry with a phase counts as single-phase.
                    if (data.Phase == ElPhaseEnum.NotDefine)
                    {
                        phaseCount = PhaseCountEnum.PhaseCount2;
                    }
                    result += CalcINom(data.Pnom, phaseCount, data.CosPhi, data.Kpd);
                }
                // Summed per entry before rounding, e.g. 1.234 and 2.345 give 3.579, shown as
                // 3.58.
                return Math.Round(result, 2);
            }
        }

       

        #region Гибкий шинопровод

        /// <summary>
        /// Derived types can override this to take the group id from elsewhere. GxlGroupPrp,
        /// UpdateConsumerGxAndRtm and InitConsumerData all read it.
        /// </summary>
        public virtual int GetGxId()
        {
            return GxId;
        }

        protected virtual void UpdateConsumerGxAndRtm()
        {
            // Cleared first, then looked up again from the current GetGxId.
            GxlGroup = null;           
            GxlGroup = GxlSetter.FindGxlGroup(GetGxId()) as GxlGroup;
        }

        [CanBeNull]
        protected GxlGroup GxlGroup
        {
            get { return _gxlGroup; }
            set { _gxlGroup = value; }
        }
        protected GxlGroup _gxlGroup;

        /// <summary>
        /// Visibility depends on the dynamic filter. Editing goes through the GxEditor.
        /// </summary>
        [Reflection.PropertyOrder(200)]
        [DynamicPropertyFilter(typeof(NotHasGxlSetterOrShowGx))]
        [Reflection.Property(Text = ElsLocalizationDictionary.GxL, Category = ElsLocalizationDictionary.OtherConsumerCategory, EditorType = typeof(ElAppAddIn.GxSettings.GxEditor))]
        public virtual GxlGroup GxlGroupPrp
        {
            get
            {
                // Looked up on every read. Null when there is no setter or no group matches.
                return GxlSetter?.FindGxlGroup(GetGxId()) as GxlGroup;
            }
            set
            {
                // Null is ignored, so a group cannot be cleared here. Otherwise only the group's
                // Index is stored, in GxId.
                if (value == null)
                    return;
                GxId = value.Index;
            }
        }



        public GxlGroup ConsumerGxlGroup
        {
            get
            {
                // Read-only alias of GxlGroupPrp.
                return GxlGroupPrp;
            }
        }


        public IGxlSetter GxlSetter
        {
            get
            {
                // Returns the static setter, the one from the most recent constructor run.
                return _gxSetter;
            }
        }


        #endregion

        protected IPhaseResolver _phaseResolver;
        IPhaseResolver PhaseResolver
        {
            // Resolved from the platform on first use and then reused.
            get { return _phaseResolver ?? (_phaseResolver = CwPlatform.ResolveNotNull<IPhaseResolver>()); }
        }

        [NoteField(Text = ElsLocalizationDictionary.CalculatedCurrentPhase)]
        public ElPhaseEnum ActualPhase
        {
            // Calculated by the resolver on every read, not stored.
            get { return PhaseResolver.ResolvePhase(this); }
        }

        public virtual string SchemaName { get { return "CONSUMER"; } }
        #endregion

        #region ITrainSupport persistance properties

        /// <summary>Верхнее Du (Падение напряжения от верхнего шинопровода).</summary>        
        [UgoProperty]
        public double UpperDeltaU { get; set; }

        [Reflection.PropertyOrder(210)]
        [Reflection.Property(Text = ElsLocalizationDictionary.FiderDeltaUpDe, Category = ElsLocalizationDictionary.OtherConsumerCategory, ReadOnly = true)]            
        public string UpperDeltaUPrp
        {
            // Rounded to 2 decimals before formatting, e.g. 1.237 becomes 1.24, then a percent
            // suffix is added.
            get { return Extensions.DoubleParser.ToString(Math.Round(UpperDeltaU, 2)) + " %"; }
        }

        /// <summary>Нижняя Du (Падение напряжения по текущей линии). </summary>        
        [UgoProperty]
        public double FiderDeltaU { get; set; }

        [Reflection.PropertyOrder(211)]
        [Reflection.Property(Text = ElsLocalizationDictionary.LoweDelataUpDe, Category = ElsLocalizationDictionary.OtherConsumerCategory, ReadOnly = true)]
        public string FiderDeltaUPrp
        {
            // Formatted the same way as UpperDeltaUPrp.
            get { return Extensions.DoubleParser.ToString(Math.Round(FiderDeltaU, 2)) + " %"; }
        }
        #endregion

        #region UserPropsElConsumer
        /// <summary>
        /// Persisted grounding mode, passed to the earthing service when earth threads are chosen.
        /// </summary>
        [Reflection.PropertyOrder(205)]
        [UgoProperty]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.FinalGroundingSystem, Category = ElsLocalizationDictionary.OtherConsumerCategory)]
        public EarthingObjectMode EarthingMode { get; set; }

        public virtual string ConsumerType
        {
            // Empty here. Derived types can override it.
            get { return string.Empty; }
        }

        /// <summary>Наименование.</summary>
        public virtual string ConsumerName
        {
            // Returns the object's Comment text.
            get { return Comment; }
        }

        public virtual string ConsumerLabel
        {
            // Derived types can override this to change what the Label getter returns. The Label
            // setter still writes only _label.
            get { return _label; }
        }

        private string _label = string.Empty;

        [Reflection.PropertyOrder(100)]
        [UgoProperty]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Mark, Category = PlatformLocalizationDictionary.SchemeViewCategory)]
        [NoteField(Text = WireCommonLocalizationDictionary.MarkLabel)]
        [SpecField(Text = PlatformLocalizationDictionary.Mark)]
        public override string Label
        {
            // The getter goes through the overridable ConsumerLabel.
            get { return ConsumerLabel; }
            set
            {
                // The label is also written to TitleName, so the title follows the mark.
                _label = value;
                TitleName = value;
            }
        }

        public virtual bool IsNominalCurrentCheckable
        {
            // False here, so NominalCurrent is not checked for a plain consumer.
            get { return false; }
        }

        /// <summary>
        /// Rated current of the consumer's own device. A plain consumer has none, so it reports 0
        /// and is not checked (see IsNominalCurrentCheckable); consumers with a rating override both.
        /// </summary>
        public virtual double NominalCurrent => 0;

        public virtual double GetCurrent(List<IElCurrentObject> ignoreObjects)
        {
            // The ignore list is not used here. The result is always the rounded nominal current.
            return ConsumerInom;
        }
        #endregion

        #region Protected methods

        protected ElConsumerData InitConsumerData(double pnom, double cosPhi)
        {
            // Builds one data entry with sub-id 0 and efficiency 1. The group id and the resolved
            // phase are read at the time of the call.
            return new ElConsumerData(new ElConsumerDataContainer())
                       {
                           ConsumerId = new ConsumerId(AcId, 0),
                           ConsumerObject = this,
                           GxId = GetGxId(),
                           Phase = ActualPhase,
                           Pnom = pnom,
                           CosPhi = cosPhi,
                           Kpd = 1,
                           Name = Db.DbName
                       };
        }

        #endregion

        #endregion
    }
}
