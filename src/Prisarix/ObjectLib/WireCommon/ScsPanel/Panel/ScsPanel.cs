/*
 * A serializable drawing object for a panel that fills one or more numbered slots in a
 * distribution shell; its size, depth, block files and names come from its database record.
 * Property setters link slot, designation and index edits to the markable service or to a title
 * refresh, and TitleName is built from the slot range followed by either the marking or the
 * designation. Context-menu commands shift this panel and its neighbours through MoveAll, or
 * create a new panel and open a gap for it through Insert. Both renumber panels with
 * SetSlotDirect, save, and raise a structure-change notification. Values marked Markable supply
 * the marking service.
 */
using Images = Prisarix.ObjectLib.WireCommon.Db.Images;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using Evos.Api.Model;
using Prisarix.Acad;
using Prisarix.Cad.Impl;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.CAE.Localization;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Objects.Sets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.EBimTools;
using Prisarix.IfcTools;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using static Prisarix.ObjectLib.WireCommon.ScsPanel.Panel.PropertyVisible.PropertyVisible;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.SCS.Utility;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using DbMaterialSet = Prisarix.CAE.Db.DbMaterialSet;

namespace Prisarix.ObjectLib.WireCommon.ScsPanel.Panel
{
    [Serializable]
    public class ScsPanel : AcadData,
        IScsPanel, ILabeledObject
    {
        private int _slotNumber;
        private int _panelIndex;
        private DbMaterialSet.DbUtilitySet _dbUtility;
        private string _panelMarking;
        /// <summary>
        /// Nothing in this class assigns this, so it stays false unless a derived type sets it. It
        /// gates IsDoMarking and every MarkObject call made here.
        /// </summary>
        protected bool _isMarkablePanel;
        public const int Version = 11;

        [SpecField(Text = PlatformLocalizationDictionary.Name)]
        public Db.DbScs.Panels.IDbScsPanel Db => DbRef as Db.DbScs.Panels.IDbScsPanel;
        /// <summary>
        /// Throws NullReferenceException when Db is null or is not a contact-train provider.
        /// </summary>
        public Prisarix.ObjectLib.WireCommon.Db.DbScs.Links.DbContactTrainProvider ContactTrainProvider => Db as Prisarix.ObjectLib.WireCommon.Db.DbScs.Links.DbContactTrainProvider
            ?? throw new NullReferenceException();

        readonly IWoObjectFactory _woObjectFactory;
        readonly ICaeMarkableService _caeMarkableService;

        /// <summary>
        /// -1 means no database record has been chosen yet.
        /// </summary>
        private int _DbId = -1;
        private bool _IsSpec = true;
        /// <summary>
        /// The default designation is the localized panel name, read when the object is
        /// constructed.
        /// </summary>
        private string _descName = WireCommonLocalizationDictionary.PanelScs.GetLocalizedString();
        private double _specCount = 1;
        private int _dbUtilityId = -1;
        /// <summary>
        /// Defaults to on, but it only takes effect on a markable panel (see IsDoMarking).
        /// </summary>
        private bool _isDoMarking = true;

        /// <summary>
        /// Sets the panel as both master and slave and turns off content renaming. It resolves the
        /// object factory and the marking service from the container; Insert and the marking
        /// setters need both.
        /// </summary>
        public ScsPanel(IAcadNet net, IContainer container)
            : base(net)
        {
            IsMaster = true;
            IsSlave = true;
            IsRenamingContent = false;

            _woObjectFactory = container.ResolveNotNull<IWoObjectFactory>();
            _caeMarkableService = container.ResolveNotNull<ICaeMarkableService>();
        }

        /// <summary>
        /// Uses the platform-wide container when none is given.
        /// </summary>
        public ScsPanel(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        { }

        protected override string ContentNameDefault => WireCommonLocalizationDictionary.PanelScs.GetLocalizedString();

        [UgoProperty]
        public int DbId
        {
            get
            {
                return _DbId;
            }
            set
            {
                // The id is stored before marking, so the marking service sees the new record.
                _DbId = value;
                if (_isMarkablePanel && IsDoMarking)
                {
                    _caeMarkableService.MarkObject(this);
                }
            }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        [PropertyOrder(103)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.IsSpec, Category = PlatformLocalizationDictionary.Main)]
        public bool IsSpec
        {
            get { return _IsSpec; }
            set { _IsSpec = value; }
        }

        /// <summary>
        /// The raw slot value. Writing it skips the shell checks that SlotNumber performs.
        /// SetSlotDirect and the marking strings use it.
        /// </summary>
        [UgoProperty]
        public int SlotNumberSerializer
        {
            get { return _slotNumber; }
            set { _slotNumber = value; }
        }

        [PropertyOrder(120), DynamicPropertyFilter(typeof(IsScsPanelAreIndex))]
        [Property(Text = WireCommonLocalizationDictionary.SlotNumber, Category = PlatformLocalizationDictionary.Main)]
        public int SlotNumber
        {
            get => SlotNumberSerializer;
            set
            {
                // Zero and negative slot numbers are ignored without any message.
                if (value <= 0)
                    return;
                try
                {
                    // Only a panel inside a ScsShellDistr can be renumbered this way. Anywhere
                    // else the assignment is dropped.
                    if (ParentObject is ScsShellDistr shell)
                    {
                        // Asks the shell whether SlotSize slots starting at value are free,
                        // passing this panel along.
                        if (shell.IsSlotPosFree(value, SlotSize, this))
                        {
                            // The panel is removed, renumbered, then reinserted, so InsertScsPanel
                            // sees the new slot. The number must change between these two calls.
                            shell.ContentList.Remove(this);
                            SlotNumberSerializer = value;
                            shell.InsertScsPanel(this);

                            UpdateTitleName();

                            SaveMe();
                        }
                        else
                        {
                            CwPlatform.ResolveNotNull<IMessageBox>()
                                      .Show(WireCommonLocalizationDictionary.SlotNumberIsOccupied
                                             .GetLocalizedString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    CwPlatform.ResolveNotNull<IMessageBox>()
                              .Show(string.Format(WireCommonLocalizationDictionary.CanNotCangeSlotNumber
                                                   .GetLocalizedString(), ex));
                }
            }
        }

        /// <summary>
        /// Reads the database record, so it fails when Db is null.
        /// </summary>
        public int SlotSize => Db.SlotSize;

        /// <summary>
        /// Last occupied slot. For example, slot 5 with size 3 gives 5 + 3 - 1 = 7.
        /// </summary>
        public int SlotEndNumber => SlotNumber + SlotSize - 1;

        public double Depth => Db.Depth;

        /// <summary>
        /// Renumbers with no free-slot check, no shell reinsertion and no save; it only rebuilds
        /// the title. MoveAll and Insert call it in loops and save afterwards.
        /// </summary>
        public void SetSlotDirect(int slotIndex)
        {
            SlotNumberSerializer = slotIndex;
            UpdateTitleName();
        }

        [PropertyOrder(100)]
        [Property(Text = WireCommonLocalizationDictionary.Designation, Category = PlatformLocalizationDictionary.Main)]
        public string DescriptionNamePrp
        {
            get => DescriptionName;
            set
            {
                // When marking is active, the marking service is called instead of refreshing the
                // title here. Otherwise the title is rebuilt from the new designation.
                DescriptionName = value;
                if (IsMarkablePanel && IsDoMarking)
                    _caeMarkableService.MarkObject(this);
                else
                    UpdateTitleName();
            }
        }

        [UgoProperty]
        public string DescriptionName
        {
            get => _descName;
            set => _descName = value;
        }

        /// <summary>
        /// Slot 5 with size 1 gives "5"; with size 3 it gives "5-7". SlotMark uses the same format,
        /// and the Marking setter wraps it in parentheses.
        /// </summary>
        public string SlotNumberForMarking => SlotSize == 1
                                                  ? SlotNumberSerializer.ToString()
                                                  : $"{SlotNumberSerializer}-{SlotEndNumber}";

        /// <summary>
        /// The trailing space separates the slot prefix from the marking in the title, for example
        /// "(5-7) ".
        /// </summary>
        protected virtual string GetSlotString() =>
            SlotSize == 1
                ? $"({SlotNumberSerializer}) "
                : $"({SlotNumberSerializer}-{SlotEndNumber}) ";

        [PropertyOrder(121)]
        [Markable(WireCommonLocalizationDictionary.MarkablePanelIndex)]
        [Property(Text = WireCommonLocalizationDictionary.MarkablePanelIndex, Category = PlatformLocalizationDictionary.Main, ReadOnly = false)]
        [DynamicPropertyFilter(typeof(IsScsPanelAreIndex))]
        public int PanelIndexPrp
        {
            get => PanelIndex;
            set
            {
                // Unlike DbId and the designation, a markable panel is re-marked here even when
                // IsDoMarking is off.
                PanelIndex = value;
                if (IsMarkablePanel)
                    _caeMarkableService.MarkObject(this);
            }
        }

        [UgoProperty]
        public int PanelIndex
        {
            get => _panelIndex;
            set => _panelIndex = value;
        }

        /// <summary>
        /// Drives IsScsPanelAreIndex. A derived type returning false hides the slot number and the
        /// index.
        /// </summary>
        public virtual bool IsPanelIndex => true;

        public virtual bool IsCanAddToObj => false;

        public virtual bool IsCanRemoveObj => false;

        public virtual bool IsCanUpObj => false;

        public virtual bool IsCanDownObj => false;
        public virtual bool IsCanReplaceObj => false;

        /// <summary>
        /// The base panel reports no child objects and returns a new empty list on each call.
        /// </summary>
        public virtual List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) 
            => new List<IDbSpecificationObject>();

        [SpecField(Text = PlatformLocalizationDictionary.Count)]
        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        [PropertyOrder(122)]
        public DbMaterialSet.DbUtilitySet DbUtility
        {
            // Loads the utility set lazily. It returns null whenever IsSpec is false, even if a
            // set is already cached.
            get
            {
                if (!IsSpec)
                    return null;

                // Looks the set up only when nothing is cached and the id is non-negative. If the
                // lookup finds nothing or a different type, the cache stays null and the next read
                // tries again.
                if (_dbUtility == null && _dbUtilityId >= 0)
                {
                    var dataObject = Net.DatabaseObjects
                            .GetDataObject(DbUtilityIdType, _dbUtilityId);
                    if (dataObject != null)
                        _dbUtility = dataObject.Object as DbMaterialSet.DbUtilitySet;
                }
                return _dbUtility;
            }
        }

        [PropertyOrder(122), UgoProperty, ResetValueMenuItem]
        [Property(
            Text = PlatformLocalizationDictionary.PredefinedUtility,
            Category = PlatformLocalizationDictionary.PredefinedUtility, EditorType = typeof(DbIdEditor))]
        [System.ComponentModel.TypeConverter(typeof(DbIdConverterWithSelector<ScsPanelDbUtilityIdSelector>))]
        public int DbUtilityId
        {
            get
            {
                return _dbUtilityId;
            }
            set
            {
                _dbUtilityId = value;
                // Clearing the cache makes the next DbUtility read load the newly chosen set.
                _dbUtility = null;
            }
        }

        /// <summary>
        /// Creates a temporary instance of PersonalUtilityType only to ask for its database type.
        /// Gives null if that instance is not an AcadUtilitySet.
        /// </summary>
        public Type DbUtilityIdType => (Net.ObjectFactory.CreateObjectInstance(PersonalUtilityType) as AcadUtilitySet)?.GetDbUtilitySetType();

        /// <summary>
        /// Доп оборудование
        /// </summary>
        [Property(Visible = false)]
        public bool ShowUtilityPrp
        {
            get { return IsUtilities; }
        }

        protected virtual bool IsUtilities => true;

        public virtual Type PersonalUtilityType => typeof(Prisarix.SCS.Utility.ScsPanelUtilitySet);

        public AcadUtilitySet PersonalUtility => GetChild<AcadUtilitySet>();

        /// <summary>
        /// Depth-first: each child is followed by its own inner panels. Child A holding A1, then
        /// child B, gives [A, A1, B]. A new list is built on each read.
        /// </summary>
        public IReadOnlyList<IScsPanel> InnerPanels
        {
            get
            {
                var list = new List<IScsPanel>();
                foreach (var panel in GetChildren<IScsPanel>())
                {
                    list.Add(panel);
                    list.AddRange(panel.InnerPanels);
                }

                return list;
            }
        }

        string ILabeledObject.Comment { get; set; }

        [PropertyOrder(99)]
        [Property(Text = PlatformLocalizationDictionary.MarkingEnable, Category = PlatformLocalizationDictionary.Main)]
        [DynamicPropertyFilter(typeof(IsScsPanelAreMarkable))]
        public bool IsDoMarkingPrp
        {
            get => IsDoMarking;
            // Turning marking off on a markable panel reassigns the designation through
            // DescriptionNamePrp. With IsDoMarking now false, that rebuilds the title from the
            // designation. Turning it on re-marks the panel. On a panel that is not markable, only
            // the flag is stored.
            set
            {
                IsDoMarking = value;
                if (_isMarkablePanel && !value)
                    DescriptionNamePrp = _descName;
                else if(_isMarkablePanel)
                    _caeMarkableService.MarkObject(this);
            }
        }

        [UgoProperty(DefValue = true)]
        public bool IsDoMarking
        {
            // The effective flag is false on any panel that is not markable, whatever value was
            // stored.
            get => _isMarkablePanel && _isDoMarking;
            set => _isDoMarking = value;
        }

        string ILabeledObject.Marking
        {
            get { return TitleName; }
            set
            {
                // For slot 5 with size 3 and value "X", the title becomes "(5-7) X". The raw value
                // goes to _panelMarking, but the getter returns the whole title.
                TitleName = "(" + SlotNumberForMarking + ") " + value;
                _panelMarking = value;
            }
        }

        [UgoProperty]
        [PropertyOrder(98)]
        [Property(Text = WireCommonLocalizationDictionary.MarkingPanel, Category = PlatformLocalizationDictionary.Main, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(IsScsPanelDoMarking))]
        public string PanelMarking
        {
            // Returns the stored marking only while marking is active; otherwise it returns the
            // designation, which then appears in the title through UpdateTitleName.
            get => IsMarkablePanel && IsDoMarking
                       ? _panelMarking
                       : DescriptionName;

            set => _panelMarking = value;
        }

        [Property(Visible = false)]
        public bool IsMarkablePanel => _isMarkablePanel;

        /// <summary>
        /// Builds four commands. Each handler ignores its event arguments and calls the matching
        /// private overload.
        /// </summary>
        public virtual List<ContextMenuCommandItem> GetMenuItems()
        {
            List<ContextMenuCommandItem> itemList = new List<ContextMenuCommandItem>();

            ContextMenuCommandItem item =
                new ContextMenuCommandItem("_upAll", WireCommonLocalizationDictionary.MoveToUpSlots
                                                             .GetLocalizedString(),
                                           UpAll)
                {
                    Image = Images.MoveUp,
                    DisplayStyle = ItemDisplayStyle.ImageAndText
                };
            itemList.Add(item);

            item =
                new ContextMenuCommandItem("_downAll", WireCommonLocalizationDictionary.MoveToDownSlots
                                                            .GetLocalizedString(),
                                           DownAll)
                {
                    Image = Images.MoveDown,
                    DisplayStyle = ItemDisplayStyle.ImageAndText
                };
            itemList.Add(item);

            item = new ContextMenuCommandItem("_insertBefore", WireCommonLocalizationDictionary.InsertPanelBefore
                                                                       .GetLocalizedString(),
                                              InsertBefore)
            {
                Image = Images.insert,
                DisplayStyle = ItemDisplayStyle.ImageAndText
            };
            itemList.Add(item);

            item = new ContextMenuCommandItem("_insertAfter", WireCommonLocalizationDictionary.InsertPanelAfter
                                                                      .GetLocalizedString(),
                                              InsertAfter)
            {
                Image = Images.insert_after,
                DisplayStyle = ItemDisplayStyle.ImageAndText
            };
            itemList.Add(item);

            return itemList;
        }

        private void UpAll(MenuItemClickEventArgs eventArgs)
        {
            UpAll();
        }

        private void DownAll(MenuItemClickEventArgs eventArgs)
        {
            DownAll();
        }

        private void InsertBefore(MenuItemClickEventArgs eventArgs)
        {
            InsertBefore();
        }

        private void InsertAfter(MenuItemClickEventArgs eventArgs)
        {
            InsertAfter();
        }

        /// <summary>
        /// Slot prefix plus PanelMarking, for example "(5) " followed by the designation when
        /// marking is off.
        /// </summary>
        protected void UpdateTitleName() => TitleName = GetSlotString() + PanelMarking;

        /// <summary>
        /// Blue is used when no resolver is set. The resolver is static and shared by all panels.
        /// </summary>
        public override CwColor TextColor =>
            TextColorResolver == null
                ? CwColors.Blue
                : TextColorResolver.GetColor(this);

        public virtual bool ShowPanelInConnectionSevice => false;

        #region IBlockStorage

        public string BlockFileName =>
            Db.BlockFileName;

        public string BackBlockFileName =>
            Db.BackBlockFileName;

        public string BlockName =>
            Db.BlockName;

        public string BackBlockName =>
            Db.BackBlockName;

        public static IPanelColorResolver TextColorResolver { get; set; }
        #endregion

        #region Маркируемые свойства

        /// <summary>
        /// When no such parent exists, the building, floor and room marks below come out as empty
        /// strings.
        /// </summary>
        private IBuildingInfoMark ParentBuildingInfoMark =>
            GetParent<IBuildingInfoMark>() as IBuildingInfoMark;

        [Markable(CaeProjectLocalizationDictionary.BuildingMark)]
        public string BuildingMark => ParentBuildingInfoMark?.BuildingMark ?? string.Empty;

        [Markable(CaeProjectLocalizationDictionary.FloorMark)]
        public string FloorMark => ParentBuildingInfoMark?.FloorMark ?? string.Empty;

        [Markable(CaeProjectLocalizationDictionary.RoomMark)]
        public string RoomMark => ParentBuildingInfoMark?.RoomMark ?? string.Empty;

        /// <summary>
        /// When no shell parent exists, the shell name and number marks come out as empty strings.
        /// </summary>
        private IScsShell ParentShell =>
            GetParent<IScsShell>() as IScsShell;

        [Markable(WireCommonLocalizationDictionary.ShellName)]
        public string ShellNameMark => ParentShell?.Label ?? string.Empty;

        [Markable(WireCommonLocalizationDictionary.ShellNumber)]
        public string ShellNumberMark => ParentShell?.ShellNumber ?? string.Empty;

        /// <summary>
        /// Gives the designation, not the generated marking.
        /// </summary>
        [Markable(WireCommonLocalizationDictionary.Designation)]
        public string DesignationMark => DescriptionNamePrp;

        [Markable(WireCommonLocalizationDictionary.SlotName)]
        public string SlotMark
        {
            get
            {
                return SlotSize == 1
                    ? $"{SlotNumberSerializer}"
                    : $"{SlotNumberSerializer}-{SlotEndNumber}";
            }
        }

        [Markable(PlatformLocalizationDictionary.Name)]
        public string Name => Db.DbName;

        [Markable(PlatformLocalizationDictionary.Manufacturer)]
        public string Manufacturer => Db.Manufacturer;
        #endregion Маркируемые свойства

        /// <summary>
        /// count must be non-negative. It shifts this panel and its neighbours up by count, and
        /// ignoreMarking keeps the shift positive even in DownUp shells.
        /// </summary>
        public void ReleaseSlots(int count)
        {
            Guard.ThrowIf.Variable.OutOfRange(count, 0, int.MaxValue, nameof(count));
            MoveAll(count, true);
        }

        private void UpAll()
        {
            MoveAll(-1);
        }

        private void DownAll()
        {
            MoveAll(1);
        }

        /// <summary>
        /// delta -1 moves toward lower slot numbers and +1 toward higher ones. Panels outside a
        /// ScsShellDistr are left as they are.
        /// </summary>
        private void MoveAll(int delta, bool ignoreMarking = false)
        {
            if (!(ParentObject is ScsShellDistr shell))
            {
                return;
            }

            bool isSlotUp = false;
            // In DownUp shells, the panels shifted are those from the start of the list through
            // this one. Menu moves also reverse direction there; ReleaseSlots does not.
            if (shell.MarkingType == ScsMarkingType.DownUp)
            {
                isSlotUp = true;
                if (!ignoreMarking)
                    delta *= -1;
            }

            List<IScsPanel> panelList = shell.PanelList.ToList();
            int index = panelList.IndexOf(this);

            // Only moves toward lower numbers are checked, and only the single slot just before
            // this panel. A panel at slot 3 moving by -1 checks slot 2. Moves toward higher
            // numbers are not checked.
            if (delta < 0 && !shell.IsSlotPosFree(panelList[index].SlotNumber + delta, 1, null))
            {
                CwPlatform.ResolveNotNull<IMessageBox>()
                          .Show(WireCommonLocalizationDictionary.SlotNumberIsOccupied.GetLocalizedString());
                return;
            }

            // With four panels and this one at index 1, normal marking shifts indices 1 to 3, and
            // DownUp shifts indices 0 to 1.
            int indFrom = isSlotUp
                              ? 0
                              : index;
            int indUpTo = isSlotUp
                ? index + 1
                : panelList.Count;

            for (int i = indFrom; i < indUpTo; i++)
            {
                var panel = panelList[i];
                // Each panel is renumbered without a save or a free-slot check. The shell is saved
                // once after the loop.
                panel.SetSlotDirect(panel.SlotNumber + delta);
            }
            shell.SaveMe();

            OnObjectStructChanged();                        // Нужно это для changelog
        }

        private void InsertBefore()
        {
            Insert(false);
        }

        private void InsertAfter()
        {
            Insert(true);
        }

        /// <summary>
        /// Creates a panel from the generic panel database type. If creation fails, nothing is
        /// renumbered or inserted.
        /// </summary>
        private void Insert(bool after)
        {
            if (!(ParentObject is ScsShellDistr shell))
                return;

            List<IScsPanel> panelList = shell.PanelList.ToList();
            int index = panelList.IndexOf(this);

            IScsPanel panel = Net.ObjectFactory.CreateDoFromDb(typeof(Db.DbScs.Panels.IDbScsPanel), AcId.paperId) as IScsPanel;
            if (panel == null)
                return;

            bool insertAfter = after;
            bool isSlotUp = false;
            // In DownUp shells, before and after are swapped, and the renumbered range is the
            // panels from the start of the list up to this one.
            if (shell.MarkingType == ScsMarkingType.DownUp)
            {
                insertAfter = !insertAfter;
                isSlotUp = true;
            }

            // The new panel takes this panel's slot, or the first slot after this panel's range
            // when inserting after. Slot 5 with size 2, inserting after, gives 7.
            var newSlotNumber = SlotNumber;
            if (insertAfter)
                newSlotNumber += SlotSize;

            // With normal marking, inserting after shifts index+1 to the end and inserting before
            // shifts index to the end. With DownUp, indices 0 to index are shifted, including this
            // panel only when the swapped flag says before.
            int indFrom = isSlotUp
                              ? 0
                              : index + (insertAfter
                                             ? 1
                                             : 0);
            int indUpTo = isSlotUp
                ? index + (!insertAfter
                               ? 1
                               : 0)
                : panelList.Count;

            for (int i = indFrom; i < indUpTo; i++)
            {
                var panelParam = panelList[i];
                // Neighbours move by the new panel's size, not this panel's, so the gap fits it
                // exactly.
                panelParam.SetSlotDirect(panelParam.SlotNumber + panel.SlotSize);
            }

            // The designation starts as the database name. The slot is set before InsertScsPanel,
            // so the shell receives the final number.
            panel.DescriptionName = panel.Name;
            panel.SetSlotDirect(newSlotNumber);
            shell.InsertScsPanel(panel);
            if (panel.IsMarkablePanel)
                _caeMarkableService.MarkObject(panel);

            // The factory is notified only after the panel is inserted and marked.
            _woObjectFactory.CreatedObject(panel);
            
            OnObjectStructChanged();                        // Нужно это для changelog
        }
    }
}
