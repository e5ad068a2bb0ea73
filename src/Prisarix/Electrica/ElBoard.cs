/*
 * Models an electrical panel in the CAD net, backed by a DbElBoard catalogue record that supplies
 * its model name, series, IP degree and box dimensions. The record drives the tooltip, the
 * specification rows, the bounding-box graphic and the sizes the base board uses. Numbering walks
 * the panel's contents in order, resetting private counters on each call and recursing through
 * feeders and blocks, so the numbers depend on content order. The shell bus structure is built in
 * two passes: block segments first, then one segment of remaining feeders that skips anything
 * already placed. The single context-menu command adds a block, inserts its catalogue feeders,
 * then renumbers and saves the owning shell, or this panel if there is none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using Evos.Api.Common.Families;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.UI.Markable;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Electrica.Localization;
using Prisarix.Extensions;
using Prisarix.Graphic;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.Studio.Tree;
using Prisarix.Platform.Localization;
using Prisarix.Platform;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.Utils.Point3d;
using IContainer = Prisarix.Platform.Platform.IContainer;
using DbFiderTypeEnum = Prisarix.ObjectLib.WireCommon.Db.DbFider.FiderTypeEnum;

namespace Prisarix.Electrica
{
    [DbMapType(typeof(DbElBoard))]
    [SpecTable(Text = ElsLocalizationDictionary.NameElectricalPanel, Category = ElsLocalizationDictionary.GroupPropertyMain)]
    [SpecTableSb(Text = ElsLocalizationDictionary.NameElectricalPanel, Category = ElsLocalizationDictionary.GroupPropertyMain)]
    [DocSubPattern(SchemaName = SpecSchemaStandartBoardName, Text = ElsLocalizationDictionary.SchemaSpecificationStandartBoardTitle)]
    [UgoType(3099, Version = Version, Text = ElsLocalizationDictionary.BusBoard)]
    [CategoryOrders(
        PlatformLocalizationDictionary.CategoryGabarites, 1,
        PlatformLocalizationDictionary.CategoryMain, 2,
        PlatformLocalizationDictionary.CategoryText, 3,
        ElsLocalizationDictionary.GroupPropertyMarks, 4,
        ElsLocalizationDictionary.GroupPropertySpecification, 5,
        ElsLocalizationDictionary.DiogonalLabels, 5,
        ElsLocalizationDictionary.GroupPropertyRaschet, 6,
        PlatformLocalizationDictionary.SecurityIp, 7)]
    [EvosProductInstance(typeof(Prisarix.CAE.Evos.Services.ProductInstancePublishers.SimpleDbProductInstancePublisher))]
    [ChildrenExpander]
    public sealed class ElBoard : ElBaseBoard, IFiderBus, IContainerMenuItemsProvider, IElBoard, IStructureCompose
    {
        /// <summary>
        /// Schema name referenced by the DocSubPattern attribute on this class.
        /// </summary>
        public const string SpecSchemaStandartBoardName = "SpecificationStandartBoardPattern";
        /// <summary>
        /// Running number for outgoing feeders. It is reset to 0 and pre-incremented, so the first
        /// one gets prefix + "1".
        /// </summary>
        private int _counterOut;
        /// <summary>
        /// Per-purpose block counters and the panel-wide block position counter. Each is reset to 1
        /// by RenumberGroups and post-incremented, so the first block of each kind is also numbered
        /// 1.
        /// </summary>
        private int _counterOutBlock;
        private int _counterInBlock;
        private int _counterDistrBlock;
        private int _blocksCounter;
        /// <summary>
        /// Resolved from the container in the constructor. AddBlock uses it to create the feeders
        /// listed in a new block's catalogue record.
        /// </summary>
        private readonly IDbElFiderCraetor _dbElFiderCraetor;
        /// <summary>
        /// Supplies the feeder lists used by GetShellStructure and the output feeders of
        /// distribution blocks.
        /// </summary>
        private readonly IShellBusBuilder _shellBusBuilder;
        /// <summary>
        /// Passed to the UgoType attribute as the symbol version.
        /// </summary>
        public const int Version = 39;

        /// <summary>
        /// Бирка электрощита.
        /// </summary>
        [PropertyOrder(100)]
        [UgoProperty]
        private string BoardLabel { get; set; } = ElsLocalizationDictionary.BusLabel.GetLocalizedString();

        /// <summary>
        /// Учитывать в спецификации.
        /// </summary>
        [PropertyOrder(200)]
        [UgoProperty]
        [Property(Text = ElsLocalizationDictionary.PropertyBoardExpandInSpec, Category = PlatformLocalizationDictionary.CategoryText, ReadOnly = false)]
        public bool ExpandInSpec { get; set; } = true;

        /// <summary>
        /// Назначение отображения в спецификации
        /// </summary>
        [PropertyOrder(201)]
        [UgoProperty]
        [DynamicPropertyFilter(typeof(PropertyVisible.ExpandInSpecification))]
        [Property(Text = ElsLocalizationDictionary.PurposeExpandInSpec, Category = PlatformLocalizationDictionary.CategoryText, ReadOnly = false)]
        public BoardPurposeExpandInSpec PurposeExpandInSpec { get; set; }

        /// <summary>
        /// Группировать по заказу
        /// </summary>
        [PropertyOrder(202)]
        [UgoProperty(DefValue = true)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PurposeExpandInSpecForOrder))]
        [Property(Text = ElsLocalizationDictionary.GroupInSpec, Category = PlatformLocalizationDictionary.CategoryText, ReadOnly = false)]
        public bool GroupInSpec { get; set; } = true;

        /// <summary>
        /// Both services are pulled from the given container once and kept, so the container must
        /// already have them registered.
        /// </summary>
        public ElBoard([NotNull] IAcadNet net, [NotNull] IContainer container, [NotNull] ISelectMarkableMaskService selectMarkableMaskService) : base(net, container, selectMarkableMaskService)
        {
            _dbElFiderCraetor = container.Resolve<IDbElFiderCraetor>();
            _shellBusBuilder = container.Resolve<IShellBusBuilder>();
        }

        /// <summary>
        /// Convenience constructor that takes the container and the mask service from CwPlatform
        /// instead of from the caller.
        /// </summary>
        public ElBoard(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>(), CwPlatform.ResolveNotNull<ISelectMarkableMaskService>())
        {
        }

        /// <summary>
        /// An "as" cast, so it is null when DbRef holds some other record type.
        /// GetGraphicDefaultViewParts checks for that case and returns no parts.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.PropertyModel)]
        public DbElBoard Db => DbRef as DbElBoard;

        protected override IDbObject EmptyDbRef()
        {
            return DbElBoard.EmptyObjRef;
        }

        public override Type GetBoardDbType()
        {
            return typeof(DbElBoard);
        }

        /// <summary>
        /// Builds the hover text line by line: the panel title, the catalogue model name, the
        /// mounting height, then the title of each ElFider child.
        /// </summary>
        protected override string GetTooltipString()
        {
            var res = new StringBuilder();
            res.AppendFormat(ElsLocalizationDictionary.ElectricalPanelNameWithPar.GetLocalizedString(), TitleName);
            res.AppendLine();
            res.AppendFormat(WireCommonLocalizationDictionary.ElectricalPanelNameWithPar.GetLocalizedString(), Db.DbName);
            res.AppendLine();
            res.AppendFormat(WireCommonLocalizationDictionary.ElectricalPanelMountingHeigthSnip.GetLocalizedString(), MountingHeightMm);
            res.AppendLine();
            foreach (var group in GetChildren<ElFider>())
            {
                res.AppendLine(group.TitleName);
            }
            return res.ToString();
        }

        /// <summary>
        /// Property-grid wrapper over DbId. The converter limits selectable records to the type
        /// returned by ElBoardDbIdPrpSelector. RefreshProperties.All makes the grid requery every
        /// property after the model changes.
        /// </summary>
        [PropertyOrder(110)]
        [Property(Text = PlatformLocalizationDictionary.PropertyModel, Category = PlatformLocalizationDictionary.CategoryMain, HasResetMenuItem = true, ReadOnly = false)]
        [PropPageButton(Text = PlatformLocalizationDictionary.PropertyModel, Icon = Images.ChecklistDbIcon, HandlerType = typeof(BusTypeDbIdChangerButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<BusTypeDbIdChangerButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<ElBoardDbIdPrpSelector>))]
        [NotEditableId]
        public int DbIdPrp
        {
            get => DbId;
            set => DbId = value;
        }

        /// <summary>
        /// The comment is held in BoardLabel, which starts as the localized bus label. ShellComment
        /// returns the same value.
        /// </summary>
        [PropertyOrder(120)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.PropertyDbComments, Category = PlatformLocalizationDictionary.CategoryGabarites)]
        [SpecField(Text = PlatformLocalizationDictionary.PropertyDbComments)]
        public override string Comment
        {
            get => BoardLabel;
            set => BoardLabel = value;
        }
        public override string ShellComment => BoardLabel;

        /// <summary>
        /// Hides the utility set from callers of this property. InnerChildReportObjects still reads
        /// the stored set through base.DbUtility.
        /// </summary>
        [PropertyOrder(122)]
        public override DbUtilitySet DbUtility => null;

        /// <summary>
        /// Empty when the panel is not expanded or is expanded only for ordering. Otherwise it
        /// lists the feeder and utility rows with no marker filter.
        /// </summary>
        [SpecField(Text = ElsLocalizationDictionary.ChildrenForInformation)]
        public IList SpecChildrenForInformation => !ExpandInSpec || PurposeExpandInSpec == BoardPurposeExpandInSpec.FOR_ORDER ? new List<object>() : InnerChildReportObjects(new EmptyMarkersFiltersInfo());

        /// <summary>
        /// Empty when not expanded, when expanded only for information, or when GroupInSpec is off.
        /// In that last case the same rows are emitted through GetChildReportObjects instead.
        /// </summary>
        [SpecField(Text = ElsLocalizationDictionary.ChildrenForOrder)]
        public IList SpecChildrenForOrder => !ExpandInSpec || PurposeExpandInSpec == BoardPurposeExpandInSpec.FOR_INFORMATION
                    ? new List<object>()
                    : !GroupInSpec ? new List<object>() : InnerChildReportObjects(new EmptyMarkersFiltersInfo());

        /// <summary>
        /// Example: with ExpandInSpec true, purpose FOR_ORDER and GroupInSpec false,
        /// SpecChildrenForOrder is empty. The inner rows are then appended here to the base list,
        /// filtered by specFiltersInfo, so they appear as separate specification rows.
        /// </summary>
        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            var result = base.GetChildReportObjects(specFiltersInfo);
            if (!GroupInSpec && ExpandInSpec && PurposeExpandInSpec == BoardPurposeExpandInSpec.FOR_ORDER)
                result.AddRange(InnerChildReportObjects(specFiltersInfo));
            return result;
        }

        /// <summary>
        /// Feeder rows come first, then the rows of the stored utility set if one exists.
        /// </summary>
        private List<IDbSpecificationObject> InnerChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            var result = new List<IDbSpecificationObject>();
            result.AddRange(ChildFiderObjects(specFiltersInfo));
            DbUtilitySet set = base.DbUtility;
            if (set != null)
                result.AddRange(set.GetChildReportObjects(specFiltersInfo));
            return result;
        }

        /// <summary>
        /// Runtime type of the empty DbElBoard reference, the same type ElBoardDbIdPrpSelector
        /// returns.
        /// </summary>
        public Type DbIdPrpType => EmptyDbRef().GetType();

        public override string ShellDbName => Db.DbName;

        public override string ShellDbSeries => Db.DbSeries;

        /// <summary>
        /// Empty string when the record has no protection degree.
        /// </summary>
        public override string ShellIpName => Db.DbSafeDegree != null ? Db.DbSafeDegree.Degree : string.Empty;

        /// <summary>
        /// Start values come from the RenumberGroups arguments. After a call they hold the last
        /// input and secondary numbers issued, so a caller can pass them into the next panel's
        /// renumbering to continue the sequence.
        /// </summary>
        public int InputFiderCounter { get; private set; }

        public int SecFiderCounter { get; private set; }

        /// <summary>
        /// Starts input and secondary feeder numbering from zero, so the first of each gets "1".
        /// </summary>
        public override void RenumberGroups(string prefix)
        {
            RenumberGroups(prefix, 0, 0);
        }

        /// <summary>
        /// Example: prefix "A", zero start counts, contents [Or feeder, output block holding two Or
        /// feeders, VV feeder]. The feeder gets A1. The block gets shell position 1 and output
        /// number 1, and its feeders get A2 and A3. The VV feeder gets "1". Feeder types other than
        /// VV, Or and SEC keep their old number.
        /// </summary>
        public void RenumberGroups(string prefix, int inputFiderCount, int secFiderCount)
        {
            InputFiderCounter = inputFiderCount;
            SecFiderCounter = secFiderCount;

            _counterOut = 0;
            _counterOutBlock = 1;
            _counterInBlock = 1;
            _counterDistrBlock = 1;
            _blocksCounter = 1;

            // Only direct ElBlock and ElFider entries are numbered; anything else in the contents
            // is skipped.
            foreach (IAcadObject acadObject in ContentList)
            {
                ElBlock block = acadObject as ElBlock;
                if (block != null)
                {
                    RenumberBlock(block, prefix);
                    continue;
                }
                ElFider group = acadObject as ElFider;
                if (group != null)
                {
                    RenumberGroup(group, prefix);
                }
            }
        }

        /// <summary>
        /// The shell position advances for every block. The per-purpose number is set only for
        /// output, input and distribution blocks, and any other purpose keeps its old BlockNumber.
        /// </summary>
        private void RenumberBlock(ElBlock block, string prefix)
        {
            block.BlockNumberInShell = _blocksCounter;
            _blocksCounter++;

            block.PanelPrefix = prefix;

            if (block.BlockPurpose == ElBlockPurpose.OUTPUT_BLOCK)
            {
                block.BlockNumber = _counterOutBlock;
                _counterOutBlock++;
            }
            if (block.BlockPurpose == ElBlockPurpose.INPUT_BLOCK)
            {
                block.BlockNumber = _counterInBlock;
                _counterInBlock++;
            }
            if (block.BlockPurpose == ElBlockPurpose.DISTR_BLOCK)
            {
                block.BlockNumber = _counterDistrBlock;
                _counterDistrBlock++;
            }

            // Only feeder entries are visited here. Blocks nested deeper are reached through
            // RenumberGroup's recursion into a feeder's child blocks.
            foreach (IAcadObject acadObject in block.ContentList)
            {
                ElFider group = acadObject as ElFider;
                if (group != null)
                {
                    RenumberGroup(group, prefix);
                }
            }
        }

        private void RenumberGroup(ElFider group, string prefix)
        {
            // Each numbered feeder is handled before its children, and child feeders before child
            // blocks. That order decides which numbers nested items receive.
            switch (group.FiderType)
            {
                case DbFiderTypeEnum.VV:
                    group.GroupNumber = (++InputFiderCounter).ToString();
                    break;
                case DbFiderTypeEnum.Or:
                    _counterOut++;
                    // The prefix is simply concatenated, so an empty prefix yields "1", "2" and so
                    // on.
                    group.GroupNumber = prefix + _counterOut;
                    break;
                case DbFiderTypeEnum.SEC:
                    group.GroupNumber = (++SecFiderCounter).ToString();
                    break;
            }

            foreach (ElFider child in group.GetChildren<ElFider>())
            {
                RenumberGroup(child, prefix);
            }
            foreach (ElBlock child in group.GetChildren<ElBlock>())
            {
                RenumberBlock(child, prefix);
            }
        }

        /// <summary>
        /// Assigns consecutive shell positions to BlockList in order and saves each block. It
        /// returns the next free id so calls can be chained across panels. Example: curBlokId 5
        /// with three blocks gives 5, 6, 7 and returns 8.
        /// </summary>
        public int RenumberBlocks(int curBlokId)
        {
            foreach (var elBlock in BlockList)
            {
                elBlock.BlockNumberInShell = curBlokId;
                curBlokId++;
                elBlock.SaveMe();
            }
            return curBlokId;
        }

        /// <summary>
        /// A new list on every read: each top-level block in content order, immediately followed by
        /// its ChildBlocks.
        /// </summary>
        public List<ElBlock> BlockList
        {
            get
            {
                List<ElBlock> result = new List<ElBlock>();
                foreach (var cadObject in ContentList)
                {
                    var block = cadObject as ElBlock;
                    if (block != null)
                    {
                        result.Add(block);
                        result.AddRange(block.ChildBlocks);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Collects VV feeders that are direct children of the panel, plus VV feeders inside
        /// input-purpose blocks from BlockList. Feeders of other block purposes are not included.
        /// </summary>
        public override List<ICaeFider> InputFiders
        {
            get
            {
                var result = new List<ICaeFider>();
                foreach (var child in GetChildren<CaeFider>())
                {
                    if (child.FiderType == DbFiderTypeEnum.VV)
                        result.Add(child);
                }

                foreach (ElBlock block in BlockList)
                {
                    if (block.BlockPurpose != ElBlockPurpose.INPUT_BLOCK)
                        continue;
                    foreach (var child in block.GetChildren<CaeFider>())
                    {
                        if (child.FiderType == DbFiderTypeEnum.VV)
                            result.Add(child);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Blocks must be appended first, because that pass fills appendedFiders and AppendFiders
        /// uses it to skip feeders already placed.
        /// </summary>
        public override List<ElShellBusStructure> GetShellStructure()
        {
            var structList = new List<ElShellBusStructure>();
            var appendedFiders = new List<CaeFider>();
            AppendBlocks(appendedFiders, structList);
            AppendFiders(appendedFiders, structList);
            return structList;
        }

        /// <summary>
        /// Puts every builder feeder not already placed in a block into one trailing segment, added
        /// only when it is non-empty. A VV feeder that has child feeders is flagged IsSubInput.
        /// </summary>
        private void AppendFiders(List<CaeFider> appendedFiders, List<ElShellBusStructure> busList)
        {
            ElShellBusStructure busshellStruct = new ElShellBusStructure();
            foreach (var caeCaeFider in _shellBusBuilder.GetShellFidersStructure(this))
            {
                if (!appendedFiders.Contains(caeCaeFider))
                {
                    var element = new ElShellBusFider(caeCaeFider);
                    if (caeCaeFider.FiderType == DbFiderTypeEnum.VV && caeCaeFider.GetChildren<CaeFider>().Count > 0)
                        element.IsSubInput = true;
                    busshellStruct.Fiders.Add(element);
                }
            }
            if (busshellStruct.Fiders.Count > 0)
                busList.Add(busshellStruct);
        }

        /// <summary>
        /// Consecutive blocks share one segment, each wrapped in opening and closing borders. A
        /// distribution block also appends the builder's output feeders and then closes the
        /// segment. Example: [input, distribution, output] gives segment 1 with input, distribution
        /// and its outputs, and segment 2 with the output block. The last segment is kept only if
        /// its Fiders list has entries.
        /// </summary>
        private void AppendBlocks(List<CaeFider> appendedFiders, List<ElShellBusStructure> busList)
        {
            ElShellBusStructure shellStructure = new ElShellBusStructure();
            foreach (var elBlock in GetChildren<ElBlock>())
            {
                var fiders = elBlock.GetChildren<CaeFider>();
                shellStructure.AppendBorder(elBlock, true);
                shellStructure.AppendFiders(fiders, elBlock.BlockPurpose == ElBlockPurpose.DISTR_BLOCK);
                appendedFiders.AddRange(fiders);
                shellStructure.AppendBorder(elBlock, false);
                if (elBlock.BlockPurpose == ElBlockPurpose.DISTR_BLOCK)
                {
                    var outFiders = _shellBusBuilder.GetOutputFiders(elBlock);
                    shellStructure.AppendFiders(outFiders, true);
                    busList.Add(shellStructure);
                    shellStructure = new ElShellBusStructure();
                }
            }
            if (shellStructure.Fiders.Count > 0)
                busList.Add(shellStructure);
        }

        /// <summary>
        /// Returns the direct feeder and block contents as ports, in content order.
        /// </summary>
        public override List<IPort> ShellFilling
        {
            get
            {
                var ports = new List<IPort>();

                foreach (var child in ContentList)
                {
                    if (child is ElFider)
                        ports.Add(child as ElFider);

                    if (child is ElBlock)
                        ports.Add(child as ElBlock);
                }
                return ports;
            }
        }

        /// <summary>
        /// Renumbers with no prefix, so outgoing feeders get bare numbers.
        /// </summary>
        public void RenumberShellGroups()
        {
            RenumberGroups(string.Empty);
        }

        public override bool IsCanAddToObj => true;

        public override bool IsCanReplaceObj => true;

        /// <summary>
        /// Explicit interface member offering one "_addBlock" command bound to AddBlock.
        /// </summary>
        List<ContextMenuCommandItem> IContainerMenuItemsProvider.GetMenuItems()
        {
            List<ContextMenuCommandItem> menuItems = new List<ContextMenuCommandItem>();
            var addBlockMenuCmd = new ContextMenuCommandItem("_addBlock", ElsLocalizationDictionary.AddBlockMenu.GetLocalizedString(), AddBlock)
            {
                Image = ElectricaImages.list,
                DisplayStyle = ItemDisplayStyle.ImageAndText
            };
            menuItems.Add(addBlockMenuCmd);
            return menuItems;
        }

        private void AddBlock(MenuItemClickEventArgs eventArgs)
        {
            // Creates the block in paper space from a DbElBlock record. If the factory returns
            // nothing or a non-ElBlock, the method does nothing.
            var addedBlock = Net.ObjectFactory.CreateDoFromDb(typeof(DbElBlock), AcId.paperId) as ElBlock;

            if (addedBlock == null)
                return;

            // The block is attached before its feeders are inserted and before renumbering, so the
            // renumbering walk finds it in ContentList.
            AddChild(addedBlock);
            _dbElFiderCraetor.InsertFiders(addedBlock, addedBlock.Db.FiderList);
            // When the panel belongs to a shell, the whole shell is renumbered and saved so
            // numbers stay continuous across its panels. Otherwise only this panel is.
            var elShell = MainOwner as IShell;
            if (elShell != null)
            {
                elShell.RenumberGroups(string.Empty);
                elShell.Save();
            }
            else
            {
                RenumberGroups(string.Empty);
                Save();
            }
        }

        public override Enum Image => ElectricaImages.Shell;

        /// <summary>
        /// Surface-mounted boxes (OutBox) use the outer width, and other installations use the
        /// catalogue width.
        /// </summary>
        protected override double BoardSizeX
        {
            get
            {
                return Db.DbInstType == InstBoxEnum.OutBox ?
                    Db.DbOutWidth : Db.DbWidth;
            }
        }

        /// <summary>
        /// For OutBox the depth is outer depth plus flushed depth, e.g. 120 + 30 = 150. Other
        /// installations use the plain depth.
        /// </summary>
        protected override double BoardSizeY
        {
            get
            {
                return Db.DbInstType == InstBoxEnum.OutBox ?
                    Db.DbOutDepth + Db.DbFlushedDepth : Db.DbDepth;
            }
        }

        /// <summary>
        /// Returns no parts when there is no record or when any dimension is within 1e-5 of zero.
        /// Otherwise it returns one box using the same OutBox choice of sizes as BoardSizeX and
        /// BoardSizeY.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            var res = new List<IViewPart>();
            if (Db == null)
                return res;

            double width = Db.DbWidth;
            double height = Db.DbHeight;
            double depth = Db.DbDepth;

            if (Db.DbInstType == InstBoxEnum.OutBox)
            {
                width = Db.DbOutWidth;
                height = Db.DbOutHeight;
                depth = Db.DbOutDepth + Db.DbFlushedDepth;
            }

            if (width.EqualsWithEpsilon(0, 1e-05)
                || height.EqualsWithEpsilon(0, 1e-05)
                || depth.EqualsWithEpsilon(0, 1e-05))
                return res;
            // Centring at half the height places the bottom of the box at z = 0.
            res.Add(new BoxViewPart(new Point3d(0, 0, height / 2),
                                                            width,
                                                            depth,
                                                            height,
                                                            true,
                                                            0,
                                                            0,
                                                            0));

            return res;
        }
    }

    /// <summary>
    /// Tells the DbIdPrp type converter which record type to offer. It is the runtime type of
    /// DbElBoard.EmptyObjRef.
    /// </summary>
    public class ElBoardDbIdPrpSelector : IObjectTypeSelector
    {
        public Type SelectType()
        {
            return DbElBoard.EmptyObjRef.GetType();
        }
    }
}
