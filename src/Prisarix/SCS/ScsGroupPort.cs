/*
 * Models a group cable connection port that acts as the slave end of a link between an SCS node
 * and a master port. Its cable records and pair, port and plint counts drive a cable-count
 * calculation that depends on whether the parent is a switch panel or a phone profile. The
 * UsingCords getter runs that calculation and calls SaveMe, then builds marked cable records from
 * Mask. Lengths are scaled by a coefficient and padded by an extra length, both static and shared
 * by every instance. The thread type comes from comparing this port's owning node with its
 * master's owning node.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.SCS.Ports;
using static Prisarix.ObjectLib.SCS.Ports.PropertyBuilder.PropertyBuilder;
using static Prisarix.ObjectLib.SCS.Ports.PropertyVisible.PropertyVisible;
using Prisarix.Utils;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Model.Markable;
using Prisarix.Studio;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.CAE.Model.BoM;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.ObjectLib.SCS.Db.Localization.ObjectLibScsLocalizationDictionary;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Kit.Editors;
using System.ComponentModel;
using Prisarix.Acad.UgoEditor;
using System.Drawing.Design;
using Prisarix.Extensions;

namespace Prisarix.SCS
{
    /// <summary>
    /// Type code 2030 and the Version constant are passed to the UGO type registration together
    /// with the localized title.
    /// </summary>
    [Serializable]
    [UgoType(2030, Text = tyGroupCabelConnectionScsThreadRecord,Version= Version)]
    public sealed class ScsGroupPort : AcadData, IScsPort, IPortSlave, IDbSpecificationObject, IDbIdProvider, IScsGroupPort
    {
        #region Fields & Properties
        /// <summary>
        /// Passed to the UgoType attribute as this type's serialized version.
        /// </summary>
        public const int Version = 9;

        /// <summary>
        /// Starts at 1, and the setter keeps it at least 1.
        /// </summary>
        private int _usingPairs = 1;
        /// <summary>
        /// Starts at 0, and the setter allows 0, so the pair-based cable count can come out as 0
        /// until ports are set.
        /// </summary>
        private int _usingPorts;
        private int _startPort = 1;

        /// <summary>
        /// Starts at 0, like _usingPorts, and the setter also accepts 0.
        /// </summary>
        private int _usingPlints;
        private int _startPlint = 1;

        /// <summary>
        /// The default puts the localized words for wire and cable in angle brackets. UsingCords
        /// feeds this mask to CaeMarkableService to build each cord's mark text.
        /// </summary>
        [UgoProperty]
        [Property(Text = tyMaskScsGroupPort,
         EditorType = typeof(SelectObjectEditor<ScsGroupPortCordsMaskEditor>),
         Category = KitLocalizationDictionary.CategoryMark)]
        public string Mask { get; set; } = $"<{WireCommonLocalizationDictionary.wireWire.GetLocalizedString()}> <{WireCommonLocalizationDictionary.wireCable.GetLocalizedString()}>";

        [UgoProperty]
        public string GroupPortLabel { set; get; }

        [PropertyOrder(1)]
        [Property(Text = tyPortTitle, Category = PlatformLocalizationDictionary.CategoryMain)]
        public string GroupPortLabelPrp
        {
            // Falls back to TitleName when no explicit label has been stored.
            get
            { 
                if(!string.IsNullOrEmpty(GroupPortLabel)) 
                {
                    return GroupPortLabel;
                }
                return TitleName;
            }
            set
            {
                // Null, empty, or a value equal to TitleName is ignored. So if GroupPortLabel
                // differs from TitleName, entering the TitleName value leaves GroupPortLabel
                // unchanged, and the getter keeps returning it.
                if (!string.IsNullOrEmpty(value) && TitleName != value) 
                {
                    TitleName = value;
                    GroupPortLabel = value;
                }
            }
        }

        protected override string ContentNameDefault => categoryCableConnection.GetLocalizedString();

        [UgoProperty]
        [DynamicPropertyFilter(typeof(ConnTypeIsPanelConn))]
        [Property(Text = usingPairs, Category = categoryGeneralParam, ReadOnly = false)]
        public int UsingPairs
        {
            get { return _usingPairs; }
            set
            {
                // Zero or negative input is stored as 1, so a value of 0 becomes 1.
                if (value <= 0)
                {
                    _usingPairs = 1;
                    return;
                }
                _usingPairs = value;
            }
        }

        [UgoProperty]
        [DynamicPropertyFilter(typeof(ConnTypeIsPanelConn))]
        [Property(Text = startPort, Category = categoryGeneralParam, ReadOnly = false)]
        public int StartPort
        {
            get { return _startPort; }
            set
            {
                // Same clamping as UsingPairs: port numbering starts at 1 or higher.
                if (value <= 0)
                {
                    _startPort = 1;
                    return;
                }
                _startPort = value;
            }
        }

        [UgoProperty]
        [DynamicPropertyFilter(typeof(ConnTypeIsPanelConn))]
        [Property(Text = usingPorts, Category = categoryGeneralParam, ReadOnly = false)]
        public int UsingPorts
        {
            get { return _usingPorts; }
            set
            {
                // Only negative input is reset to 1; zero is stored as is. For example, -3 becomes
                // 1, and 0 stays 0.
                if (value < 0)
                {
                    _usingPorts = 1;
                    return;
                }
                _usingPorts = value;
            }
        }

        [UgoProperty]
        [DynamicPropertyFilter(typeof(ConnTypeIsCrossConn))]
        [Property(Text = startPlint, Category = categoryPlint, ReadOnly = false)]
        public int StartPlint
        {
            get { return _startPlint; }
            set
            {
                // Zero or negative input becomes 1.
                if (value <= 0) { _startPlint = 1; return; }

                _startPlint = value;
            }
        }

        /// <summary>
        /// Shown only when this port's owning node is a ScsBaseCross; the constructor sets it to
        /// true.
        /// </summary>
        [UgoProperty]
        [DynamicPropertyFilter(typeof(MainAcadNodeOwnerIsScsBaseCross))]
        [Property(Text = startNewPlintByCableThis, Category = categoryPlint, ReadOnly = false)]
        [DynamicPropertyText(typeof(StartNewPlintByCableThisText))]
        public bool StartNewPlintByCableThis { get; set; }

        /// <summary>
        /// Counterpart of StartNewPlintByCableThis, filtered on the master side's owning node; it
        /// is also true after construction.
        /// </summary>
        [UgoProperty]
        [DynamicPropertyFilter(typeof(MasterMainAcadNodeOwnerIsScsBaseCross))]
        [Property(Text = startNewPlintByCableThis, Category = categoryPlint, ReadOnly = false)]
        [DynamicPropertyText(typeof(StartNewPlintByCableThereText))]
        public bool StartNewPlintByCableThere { get; set; }

        [UgoProperty]
        [DynamicPropertyFilter(typeof(ConnTypeIsCrossConn))]
        [Property(Text = WireCommonLocalizationDictionary.tyQuantityHidden, Category = categoryPlint, ReadOnly = false)]
        [DynamicPropertyText(typeof(UsingPlintsText))]
        public int UsingPlints
        {
            get { return _usingPlints; }
            set
            {
                // Same rule as UsingPorts: negative values become 1, and 0 is kept.
                if (value < 0)
                {
                    _usingPlints = 1;
                    return;
                }
                _usingPlints = value;
            }
        }

        /// <summary>
        /// Serialized as an XML collection of ScsCabelRecord and edited through the UGO collection
        /// editor. The constructor creates it empty.
        /// </summary>
        [UgoProperty(PrpType = PropertyType.XmlCollection, ItemType = typeof(ScsCabelRecord))]
        [Property(Text = ScsPatchCableTitlte, Category = WireCommonLocalizationDictionary.categoryModeCabel, ReadOnly = false, ItemType = typeof(ScsCabelRecord))]
        [Editor(typeof(UgoCollectionEditor), typeof(UITypeEditor))]
        public List<ScsCabelRecord> CabRecList { set; get; }

        /// <summary>
        /// Пересчитыает количество кабелей в записи
        /// о кабеле на основе текущего количества 
        /// записей кабелей
        /// </summary>
        private void RecalcCableNumber()
        {
            // The count is recalculated only when there is exactly one record. With zero or
            // several records, the counts already in the records are left alone.
            if (CabRecList.Count != 1)
                return;

            ScsCabelRecord cabRecord = CabRecList[0];

            var cabel = cabRecord.UsingCord;

            // Comes from the parent type: a switch panel means PANEL_CONN, and any other parent
            // means CROSS_CONN.
            ScsTrunkConnType trunkConnType = ConnType;

            switch (trunkConnType)
            {
                case ScsTrunkConnType.PANEL_CONN:

                    // A parent that is not a panel, or a panel without PortType, leaves the count
                    // unchanged. SaveMe still runs after the switch.
                    var panel = ParentObject as ScsSwitchPanel;
                    if (panel?.PortType == null)
                        break;

                    switch (cabel.Db.EnvType)
                    {
                        case CordTypeEnum.COMMON:

                            //если кабель с витой парой
                            //рассчитываем кол-во виткопарных
                            //линий
                            
                            double usingPortsTemp = (UsingPairs * UsingPorts);
                            double cableCountTemp = 1;

                            // The pairs needed are UsingPairs times UsingPorts, divided by the
                            // cable's pair count and rounded up. For example, 2 pairs × 24 ports =
                            // 48, and 48 / 25 pairs = 1.92, which gives 2 cables. If the cable
                            // reports no pairs, the count is 1.
                            if (cabel.Db.ConductorsPairNumber > 0)
                            {
                                cableCountTemp = usingPortsTemp / cabel.Db.ConductorsPairNumber;
                                cableCountTemp = Math.Ceiling(cableCountTemp);
                            }

                            cabRecord.CabelCount = (int)cableCountTemp;

                            break;

                        case CordTypeEnum.OPTIC:

                            //если кабель оптика, рассчитываем
                            // кол-во оптоволоконнывх линий
                            // для этого умножаем кол-во жил одного входного
                            // оптоволоконного кабеля на
                            //количество линий
                            double usingPortTemp1 = (panel.PortType.InletCordCount * UsingPorts);

                            //теперь делим на количество
                            //оптоволокон в кабеле
                            double cableCountTemp1 = 1;

                            // The fibres needed are the panel's inlet cord count times UsingPorts,
                            // divided by the fibres per cable and rounded up. For example, 2 × 12
                            // = 24, and 24 / 16 = 1.5, which gives 2 cables. If the cable reports
                            // no fibres, the count is 1.
                            if (cabel.Db.ConductorsNumberL > 0)
                            {
                                cableCountTemp1 = usingPortTemp1 / cabel.Db.ConductorsNumberL;
                                cableCountTemp1 = Math.Ceiling(cableCountTemp1);
                            }

                            cabRecord.CabelCount = (int)cableCountTemp1;
                            break;
                    }
                    break;
                case ScsTrunkConnType.CROSS_CONN:
                    // CROSS_CONN covers every non-panel parent. A parent that is not a
                    // ScsPhoneProfile, or has no UsingModule, leaves the count as it is.
                    ScsPhoneProfile profile = ParentObject as ScsPhoneProfile;
                    if (profile?.UsingModule == null)
                        break;

                    switch (cabel.Db.EnvType)
                    {
                        case CordTypeEnum.COMMON:

                            // Ports come from plints times the module's ports per plint. For
                            // example, 3 × 10 = 30, and 30 / 25 pairs = 1.2, which gives 2 cables.
                            double usingPortsTemp = (UsingPlints * profile.UsingModule.Db.PortNum);
                            double cableCountTemp = 1;

                            if (cabel.Db.ConductorsPairNumber > 0)
                            {
                                cableCountTemp = usingPortsTemp / cabel.Db.ConductorsPairNumber;
                                cableCountTemp = Math.Ceiling(cableCountTemp);
                            }

                            cabRecord.CabelCount = (int)cableCountTemp;

                            break;

                        // For optical cables on a cross connection, the stored count is not
                        // changed.
                        case CordTypeEnum.OPTIC:
                            
                            break;
                    }
                    break;
            }

            // Called on every path through the switch, including when no count was changed.
            SaveMe();
        }

        [Property(Text = ScsPatchCableTitlte, Category = WireCommonLocalizationDictionary.categoryModeCabel, ReadOnly = true,Visible =false)]
        public ScsTrunkConnType ConnType
        {
            get
            {
                // Decides which branch RecalcCableNumber and the DynamicPropertyFilter-driven
                // properties follow.
                if (ParentObject is ScsSwitchPanel)
                    return ScsTrunkConnType.PANEL_CONN;
                else
                    return ScsTrunkConnType.CROSS_CONN;
            }
        } 

        public List<CabelRecord> UsingCords
        {
            get
            {
                // Every read of this property recalculates the single-record count and calls
                // SaveMe before building the list.
                RecalcCableNumber();

                List<CabelRecord> retKords = new List<CabelRecord>();

                var markInfo = new MarkableInfo
                {
                    MarkType = typeof(ScsGroupCordsMask),
                    Mask = Mask
                };

                // One MarkableInfo is prepared and its fields are loaded once. It is then reused
                // for every record's mark text.
                markInfo.LoadFields();

                foreach (var item in CabRecList)
                {
                    string markResult = CaeMarkableService.MakeText(
                        ScsGroupCordsMask.GetMaskData(this, item), markInfo);

                    // Each result is a new CabelRecord copied from the stored record, plus the
                    // generated mark. Changing the returned items does not touch CabRecList.
                    CabelRecord cabelRecord = new CabelRecord
                    {
                        CabelCount = item.CabelCount,
                        UsingCord = item.UsingCord,
                        UsingCordMark = markResult,
                        CableNumber = item.CabelNumber
                    };
                    retKords.Add(cabelRecord);
                }

                // The result is ordered by ascending CableNumber, whatever order CabRecList is in.
                retKords.InsertionSort((CabelRecord ftCable, CabelRecord secCable) =>
                {
                    return ftCable.CableNumber.CompareTo(secCable.CableNumber);
                });

                return retKords;
            }
        }

        /// <summary>
        /// Starts at -1 until assigned. In that state SafeCabelLength comes out as AddCabelLength
        /// minus SafeCabelLengthCoef.
        /// </summary>
        private double _cabelLength = -1;

        [UgoProperty]
        public double CabelLength
        {
            get { return this._cabelLength; }
            set { this._cabelLength = value; }
        }

        /// <summary>
        /// Static, so a change applies to every ScsGroupPort at once.
        /// </summary>
        private static double _safeCabelLengthCoef = 1;

        public double SafeCabelLength
        {
            // Only CabelLength is scaled; the extra length is added after scaling. For example,
            // 10000 × 1.1 + 2000 = 13000, in the same units as CabelLength.
            get { return CabelLength * SafeCabelLengthCoef + GetExtraLength(); }
        }
        /// <summary>
        /// Возвращает запас кабеля, на этом кабеле
        /// </summary>
        /// <returns></returns>
        public double GetExtraLength()
        {
            // Returns the static AddCabelLength, so every port gets the same allowance.
            return AddCabelLength;
        }

        [Property(Text = tyCableLength, Category = WireCommonLocalizationDictionary.categoryModeCabel, ReadOnly = true)]
        public string CabelLengthInMeters
        {
            // Divides by 1000 and rounds to a whole number with Math.Round's default
            // round-half-to-even. For example, 12345 gives 12, and 12500 also gives 12.
            get { return DoubleParser.ToString(Math.Round((CabelLength / 1000)), null); }
        }

        [Property(Text = tyCableLengthInMeter, Category = WireCommonLocalizationDictionary.categoryModeCabel, ReadOnly = true)]
        public string RealCabelLengthInMeters
        {
            // Same conversion as CabelLengthInMeters, but applied to SafeCabelLength and formatted
            // with int.ToString rather than DoubleParser. For example, 13000 gives "13".
            get { return ((int)Math.Round(((SafeCabelLength / 1000)))).ToString(); }
        }

        /// <summary>
        /// Длина, добавляемая для неиспользованных кабелей. 
        /// променная задаётся по факту использовании скриптами/модульным
        /// приложением вычисления кабелей
        /// </summary>
        private static double _addCabelLength;

        /// <summary>
        /// Static and shared across all instances, like SafeCabelLengthCoef.
        /// </summary>
        public static double AddCabelLength
        {
            get { return _addCabelLength; }
            set { _addCabelLength = value; }
        }

        /// <summary>
        /// Запас кабеля. (Множитель для подсчёта длины кабеля)
        /// </summary>
        public static double SafeCabelLengthCoef
        {
            get { return _safeCabelLengthCoef; }
            set { _safeCabelLengthCoef = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// A new port starts as a slave without a master role, with an empty cable list and both
        /// new-plint flags set.
        /// </summary>
        public ScsGroupPort(IAcadNet net) : base(net)
        {
            CabRecList = new List<ScsCabelRecord>();

            IsMaster = false;
            IsSlave = true;

            StartNewPlintByCableThis = true;
            StartNewPlintByCableThere = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Of these capability flags, only removal returns true.
        /// </summary>
        public override System.Enum Image
        {
            get { return Images.PortConnect; }
        }

        public bool IsCanAddToObj
        {
            get { return false; }
        }

        public bool IsCanRemoveObj
        {
            get { return true; }
        }

        public bool IsCanUpObj
        {
            get { return false; }
        }

        public bool IsCanDownObj
        {
            get { return false; }
        }

        public bool IsCanReplaceObj
        {
            get { return false; }
        }

        /// <summary>
        /// Builds "owner:sub-owner:Title". For a profile inside a ScsPhoneCross, the owner is the
        /// cross label and the sub-owner is the profile description. For a panel under a
        /// ScsShellDistr, they are the distributor label and the panel marking. When the expected
        /// owner is missing, the prefix becomes "X:X:", and other parents get no prefix. For
        /// example, cross "K1", profile "P2" and title "5" give "K1:P2:5".
        /// </summary>
        private string GetGroupPortLongTitle()
        {
            var title = string.Empty;
            var description  = string.Empty;

            if (ParentObject is ScsPhoneProfile profile)
            {
                if (profile.ParentObject is ScsPhoneCross phoneThread)
                {
                    title += phoneThread.Label + ":";

                    title += profile.DescriptionName + ":";
                }
                else {
                    title += "X:X:";
                }
            }

            if (ParentObject is ScsSwitchPanel panel)
            {
                if (MainAcadNodeOwner is ScsShellDistr distrib)
                {
                    title += distrib.Label + ":";
                    title += panel.PanelMarking + ":";
                }
                else
                {
                    title += "X:X:";
                }
            }

            title += TitleName + description;

            return title;
        }

        /// <summary>
        /// Computed from the parent chain on each read, not stored.
        /// </summary>
        string IPortSlave.SlaveName
        {
            get { return GetGroupPortLongTitle(); }
        }

        string IPortSlave.SlaveDbName
        {
            get
            {
                return string.Empty;
            }
        }

        object IPortSlave.SlaveOwner
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Magenta marks a port with no master yet; green marks a connected one.
        /// </summary>
        CwColor IPortSlave.TextColor
        {
            get 
            {
                if (Master == null)
                {
                    return CwColors.Magenta;
                }
                return CwColors.Green;
            }
        }

        #endregion

        #region IDbSpecificationObject

        /// <summary>
        /// Returns a new empty list on every call, so the specification has no child rows under
        /// this port.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }

        private double _specCount = 1;

        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        /// <summary>
        /// Always true; assignments are discarded.
        /// </summary>
        public bool IsSpec
        {
            get { return true; }

            set { }
        }

        #endregion 

        #region IDbIdProvider

        /// <summary>
        /// Always 0, and the setter ignores input.
        /// </summary>
        int IDbIdProvider.DbId
        {
            get { return 0; }
            set { }
        }

        #endregion

        #region IScsPort

        /// <summary>
        /// PostsWay exposes this same list instance, so callers fill or clear the route in place.
        /// </summary>
        private readonly List<IWcPostObject> _postsWay = new List<IWcPostObject>();

        IList<IWcPostObject> IScsPort.PostsWay => _postsWay;

        /// <summary>
        /// Тип нити
        /// </summary>
        /// <returns></returns>
        ScsThreadType IScsPort.GetThreadType()
        {
            // Without a master the type is None. Cross↔cross gives CROSS_CROSS, and cross↔shell
            // distributor in either direction gives SHELL_CROSS. A shell distributor whose master
            // is not a cross is classified by the parent panel's port medium: copper or optic. Any
            // other combination, or a panel without PortType, gives None.
            if (Master == null)
            {
                return ScsThreadType.None;
            }
            var onePortNode = MainAcadNodeOwner;
            var twoPortNode = Master.MainAcadNodeOwner;

            if (onePortNode is ScsBaseCross) //кросс?
            {
                if (twoPortNode is ScsBaseCross) //кросс <-> кросс
                {
                    return ScsThreadType.CROSS_CROSS;
                }
                if (twoPortNode is ScsShellDistr) // кросс <-> пласик саб распред
                {
                    return ScsThreadType.SHELL_CROSS;
                }
            }

            if (onePortNode is ScsShellDistr)//пластик саб распределиель
            {
                if (twoPortNode is ScsBaseCross) //пластик саб распределиель <-> кросс
                {
                    return ScsThreadType.SHELL_CROSS;
                }

                //находим щит
                var panel = ParentObject as ScsSwitchPanel;

                if (panel?.PortType == null)
                {
                    return ScsThreadType.None;
                }

                if (panel.PortType.EnvType == CordTypeEnum.COMMON)//пластик саб распределиель <-> пластик саб распределиель витыми парами
                {
                    return ScsThreadType.SHELL_SHELL_CUPRUM;
                }

                if (panel.PortType.EnvType == CordTypeEnum.OPTIC)//пластик саб распределиель <-> пластик саб распределиель оптоволоконными линиями
                {
                    return ScsThreadType.SHELL_SHELL_OPTIC;
                }
            }

            return ScsThreadType.None;
        }

        /// <summary>
        /// Номер этой порты у панели
        /// </summary>
        public int PanelPortIndex { get; set; } 

        /// <summary>
        /// Комната, на которую порт повешен
        /// </summary>
        public RoomContour PortRoom
        {
            get
            {
                // Only a port owned by a ScsWorkPlace has a room; any other owner gives null.
                var workPlace = MainAcadNodeOwner as ScsWorkPlace;
                if (workPlace == null)
                {
                    return null;
                }
                return workPlace.GetContour<RoomContour>();
            }
        }

        #endregion
    }
}
