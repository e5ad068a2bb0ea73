/*
 * Draws a schema of a distribution shell on a new report page, one block per slot cell, with panel
 * pictures, unit numbers and marking text. The component registers itself through static members
 * at initialization. Each public call builds a fresh helper, so the document, page and text
 * settings of one run never leak into the next. The helper opens two block library drawings,
 * places a header, and chains slot blocks by reading each block's NEXT point. It then draws
 * separator lines for cells not covered by a panel.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.MarkService;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using static Prisarix.OS;
using Prisarix;

namespace Prisarix.ObjectLib.WireCommon.ScsPanel.Generator;

[Component]
public sealed class ScsShellSchemaGenerator : CwComponent, IShellSchemaGenerator
{
    public ScsShellSchemaGenerator(
        IAcadArxService acadArxService,
        ICaeMarkableService caeMarkableService,
        IScaledSelectionService acadServicesScaledSelection,
        IAcadDBSetter acadDBSetter,
        IAcadReportService acadServicesReportService,
        IAcadNetFactory netFactory,
        IShellPanelViewManager shellPanelViewManager,
        IDbPanelDefaultFilePathProvider defaultFilePathProvider)
    {
        acadArxService.EnsureIsNotNull();
        caeMarkableService.EnsureIsNotNull();
        acadServicesScaledSelection.EnsureIsNotNull();
        acadDBSetter.EnsureIsNotNull();
        acadServicesReportService.EnsureIsNotNull();
        netFactory.EnsureIsNotNull();
        shellPanelViewManager.EnsureIsNotNull();
        defaultFilePathProvider.EnsureIsNotNull();

        _acadArxService = acadArxService;
        _caeMarkableService = caeMarkableService;
        _acadServicesScaledSelection = acadServicesScaledSelection;
        _acadDBSetter = acadDBSetter;
        _acadServicesReportService = acadServicesReportService;
        _netFactory = netFactory;
        _shellPanelViewManager = shellPanelViewManager;
        _defaultFilePathProvider = defaultFilePathProvider;
    }

    public override void Initialize()
    {
        // Assigns to static members, so other code reaches this generator and the view manager
        // through ScsShellDistr and DbScsPanel. Until Initialize runs, those members hold nothing
        // from this component.
        ScsShellDistr.SchemaGenerator = this;
        DbScsPanel.ShellPanelViewManager = _shellPanelViewManager;
    }

    /// <summary>
    /// Prompts for a shell in the drawing and always builds its front view.
    /// </summary>
    public void GenerateByUserPick()
    {
        ScsShellSchemaGeneratorHelper helper = new(_acadArxService, _caeMarkableService, _acadServicesScaledSelection,
            _acadDBSetter, _acadServicesReportService, _netFactory, _defaultFilePathProvider);
        helper.GenerateByUserPick();
    }

    public void GenerateShellSchema(IScsShellDistr shell, bool isFrontView)
    {
        ScsShellSchemaGeneratorHelper helper = new(_acadArxService, _caeMarkableService, _acadServicesScaledSelection,
            _acadDBSetter, _acadServicesReportService, _netFactory, _defaultFilePathProvider);
        helper.GenerateShellSchema(shell, isFrontView);
    }

    #region private

    private readonly IAcadArxService _acadArxService;
    private readonly ICaeMarkableService _caeMarkableService;
    private readonly IScaledSelectionService _acadServicesScaledSelection;
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly IAcadReportService _acadServicesReportService;
    private readonly IAcadNetFactory _netFactory;
    private readonly IShellPanelViewManager _shellPanelViewManager;
    private readonly IDbPanelDefaultFilePathProvider _defaultFilePathProvider;

    /// <summary>
    /// Holds per-run state: _schemaDoc and _page are set by MakeDocument and used by every drawing
    /// method. The helper is meant for a single generation.
    /// </summary>
    private sealed class ScsShellSchemaGeneratorHelper
    {
        #region Private fields

        public const string PanelFile = "19-PANELS.dwg";
        /// <summary>
        /// The default is replaced by a full path in GenerateShellSchema before any block is read
        /// from it.
        /// </summary>
        public string SlotFileName { get; set; } = "19-xu-600";
        public string PanelViewFileName { get; set; } = string.Empty;
        private IRpDocument _schemaDoc;
        private IRpPage _page;
        private string _textStyle = string.Empty;
        private double _textHeight = 2.5;
        private readonly string _slotFile = "19-xu-600.dwg";
        private readonly IAcadArxService _acadArxService;
        private readonly ICaeMarkableService _caeMarkableService;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly IAcadReportService _acadServicesReportService;
        private readonly IAcadNetFactory _netFactory;
        private readonly IDbPanelDefaultFilePathProvider _defaultFilePathProvider;

        #endregion

        public ScsShellSchemaGeneratorHelper(
            IAcadArxService acadArxService,
            ICaeMarkableService caeMarkableService,
            IScaledSelectionService acadServicesScaledSelection,
            IAcadDBSetter acadDBSetter,
            IAcadReportService acadServicesReportService,
            IAcadNetFactory netFactory,
            IDbPanelDefaultFilePathProvider defaultFilePathProvider)
        {
            netFactory.EnsureIsNotNull();
            acadArxService.EnsureIsNotNull();
            caeMarkableService.EnsureIsNotNull();
            acadServicesScaledSelection.EnsureIsNotNull();
            acadDBSetter.EnsureIsNotNull();
            acadServicesReportService.EnsureIsNotNull();
            defaultFilePathProvider.EnsureIsNotNull();

            _acadArxService = acadArxService;
            _caeMarkableService = caeMarkableService;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _acadDBSetter = acadDBSetter;
            _acadServicesReportService = acadServicesReportService;
            _netFactory = netFactory;
            _defaultFilePathProvider = defaultFilePathProvider;
        }

        public void GenerateByUserPick()
        {
            GlobalId id =
                _acadServicesScaledSelection.SelectWo("\n" + WireCommonLocalizationDictionary
                    .MSG_SELECT_SHELL_DISTR.GetLocalizedString());

            CreateShellSchemaFrontView(id);
        }

        /// <summary>
        /// The document is made before the libraries are opened, and a failure there returns
        /// without touching any file.
        /// </summary>
        public void GenerateShellSchema(IScsShellDistr? shell, bool isFrontView)
        {
            if (!MakeDocument())
            {
                return;
            }

            SlotFileName = GetFullPath(_slotFile);
            PanelViewFileName = GetFullPath(PanelFile);
            try
            {
                // Both library drawings must open; a missing one throws, and the finally block
                // still closes both names.
                if (_acadDBSetter.OpenDataBase(SlotFileName, false, true) != ErrCode.Code_ok)
                {
                    throw new Exception("Can't find " + SlotFileName);
                }

                if (_acadDBSetter.OpenDataBase(PanelViewFileName, false, true) != ErrCode.Code_ok)
                {
                    throw new Exception("Can't find " + PanelViewFileName);
                }

                // Disposes the report document when drawing ends, including on the early returns
                // below.
                using (_schemaDoc)
                {
                    // The page template's BASE widget anchors the header; without it nothing is
                    // drawn.
                    IRpWidget? baseWidget = _page.GetWidget("BASE");
                    if (baseWidget == null)
                    {
                        return;
                    }

                    var block = _page.MakeBlock(SlotFileName, "SHELL_SCHEMA_HEADER", baseWidget.Position);
                    if (block == null)
                    {
                        return;
                    }

                    var label = block.GetWidget("U_DESC") as IRpText;
                    label.SetAlign(RpAlign.Center);
                    label.SetHeight(_textHeight * 1.5);
                    label.SetStyle(_textStyle);
                    var labelText = string.Empty;
                    labelText += shell!.Label + " ";
                    labelText += shell.Db.DbName;
                    label.SetText(labelText);

                    // Slots start at the header block's NEXT point, so they follow directly after
                    // the header.
                    CreateSlots(shell, block["NEXT"].Position, isFrontView);
                }
            }
            finally
            {
                _acadDBSetter.CloseDataBase(SlotFileName);
                _acadDBSetter.CloseDataBase(PanelViewFileName);
            }

            // Reached only after a full run; the early returns inside the try leave the method
            // before this zoom.
            _acadArxService.zoomAll();
        }

        private void CreateShellSchemaFrontView(GlobalId id)
        {
            // A cancelled or empty selection yields a null id, and then nothing is generated.
            if (id.IsNull)
            {
                return;
            }
            // Any picked object that is not a ScsShellDistr is quietly ignored.
            if (_netFactory.NewNet().OpenObject(id) is not ScsShellDistr shell)
            {
                return;
            }
            GenerateShellSchema(shell, true);
        }

        /// <summary>
        /// Clears the previous document and page, then reads the text style and height before
        /// creating the document. Returns false if either the document or its A3 page could not be
        /// made.
        /// </summary>
        private bool MakeDocument()
        {
            _schemaDoc = null;
            _page = null;

            _textStyle = _acadServicesReportService.GetTextStyle(CwTextStyles.SHELL_SCHEMA_GEN);
            _textHeight = _acadServicesReportService.GetTextHeight(CwTextStyles.SHELL_SCHEMA_GEN);
            _schemaDoc = _acadServicesReportService.MakeDocument();
            if (_schemaDoc == null)
            {
                return false;
            }
            _acadServicesReportService.LoadTextStyleToCurrentDocument(_textStyle);
            _page = _schemaDoc.MakePageModalSpace("A3(297x420)_empty");
            return _page != null;
        }

        /// <summary>
        /// Walks the shell's cells in order. For each cell it places either the panel that starts
        /// there or an empty slot, and moves the insertion point to the placed block's NEXT widget.
        /// A failed block leaves the point unchanged.
        /// </summary>
        private void CreateSlots(IScsShellDistr shell, Point3d position, bool isFrontView)
        {
            // Set to true for every cell covered by a panel; the final loop draws separator lines
            // only for cells still false.
            var emptySlotIndexes = new bool[shell.Db.DbCellCount];
            var slotBlocks = new IRpBlock[shell.Db.DbCellCount];
            // With DownUp marking, cell i is matched against a panel's end slot and numbered from
            // the top. For example, with 4 cells, a panel in slots 2 to 3 matches at i = 1 (4 - 1
            // = 3 = SlotEndNumber) and gets unit number 3.
            var isInvert = shell.MarkingType == ScsMarkingType.DownUp;
            for (var i = 0; i < shell.Db.DbCellCount; i++)
            {
                var panel = shell
                    .ContentList
                    .Select(iter => iter as IScsPanel)
                    .FirstOrDefault(panelIter => (!isInvert && panelIter != null && panelIter.SlotNumber - 1 == i)
                                                 || (isInvert && panelIter != null && panelIter.SlotEndNumber == shell.Db.DbCellCount - i));
                if (panel != null)
                {
                    var unitNumber = isInvert ? shell.Db.DbCellCount - i : i + 1;
                    slotBlocks[i] = CreateSlot(panel, position, unitNumber, isFrontView);
                    if (slotBlocks[i] != null)
                    {
                        position = slotBlocks[i]["NEXT"].Position;
                    }
                    // Marks each cell the panel spans. In the inverted example above, j = 2 and 3
                    // map to indexes 2 and 1. Indexes outside the cell range are skipped.
                    for (var j = panel.SlotNumber; j <= panel.SlotEndNumber; j++)
                    {
                        var index = isInvert ? shell.Db.DbCellCount - j : j - 1;
                        if ((index < shell.Db.DbCellCount) && (index >= 0))
                        {
                            emptySlotIndexes[index] = true;
                        }
                    }
                }
                else
                {
                    // A cell covered by a multi-slot panel but not its first slot also lands here,
                    // so it gets an empty-slot block. The final loop then gives it no lines,
                    // because it is marked.
                    slotBlocks[i] = CreateEmptySlot(position, isInvert ? shell.Db.DbCellCount - i : i + 1);
                    if (slotBlocks[i] != null)
                    {
                        position = slotBlocks[i]["NEXT"].Position;
                    }
                }
            }
            // Draws the BASE–BASE1 and NEXT–NEXT1 lines of every unmarked cell, with width and
            // scale 0.01.
            for (var j = 0; j < shell.Db.DbCellCount; j++)
            {
                if (emptySlotIndexes[j])
                {
                    continue;
                }
                _page.MakeLine(slotBlocks[j]["BASE"].Position,
                    slotBlocks[j]["BASE1"].Position, 0.01, 0.01);
                _page.MakeLine(slotBlocks[j]["NEXT"].Position,
                    slotBlocks[j]["NEXT1"].Position, 0.01, 0.01);
            }
        }

        /// <summary>
        /// Returns null when the library block cannot be made; otherwise the block's U_N text shows
        /// the unit number, as in "3U".
        /// </summary>
        private IRpBlock CreateEmptySlot(Point3d position, int unitNumber)
        {
            var emptyBlock = _page.MakeBlock(SlotFileName, "SHELL_SCHEMA_EMPTY_SLOT", position);
            if (emptyBlock == null)
            {
                return null;
            }
            var un = emptyBlock.GetWidget("U_N") as IRpText;
            un.SetAlign(RpAlign.BottomCenter);
            un.SetHeight(_textHeight);
            un.SetStyle(_textStyle);
            un.SetText($"{unitNumber}U");
            return emptyBlock;
        }

        /// <summary>
        /// Places the full-slot frame, then draws the panel picture at the same point, from the
        /// front or back block depending on isFrontView. The frame's unit and description texts are
        /// filled in afterwards. Returns null only when the frame block fails.
        /// </summary>
        private IRpBlock? CreateSlot(IScsPanel panel, Point3d position, int unitNumber, bool isFrontView)
        {
            var slotBlock = _page.MakeBlock(SlotFileName, "SHELL_SCHEMA_FULL_SLOT", position);
            if (slotBlock == null)
            {
                return null;
            }
            IRpBlock slotPanelBlock = null;
            var blockName = isFrontView ? panel.BlockName : panel.BackBlockName;
            var blockFileName = isFrontView ? panel.BlockFileName : panel.BackBlockFileName;
            if (!String.IsNullOrEmpty(blockName) && blockFileName!=null)
            {
                string file = PathCombiner.Combine(_defaultFilePathProvider.GetDirectory(), blockFileName);
                slotPanelBlock = _page.MakeBlock(file, blockName, position);
            }
            // When no picture could be placed, a missing file name gives an empty-slot overlay. A
            // named but unusable file falls back to the size-based defaults.
            if (slotPanelBlock == null)
            {
                if (String.IsNullOrEmpty(blockFileName))
                {
                    CreateEmptySlot(position, unitNumber);
                }
                else
                {
                    MakeDefaultSlot(panel, position);
                }
            }
            var un = slotBlock.GetWidget("U_N") as IRpText;
            un.SetAlign(RpAlign.BottomCenter);
            un.SetHeight(_textHeight);
            un.SetStyle(_textStyle);
            un.SetText($"{unitNumber}U");

            var descText = slotBlock.GetWidget("U_DESC") as IRpText;

            descText.SetAlign(RpAlign.LeftCenter);
            descText.SetHeight(_textHeight);
            descText.SetStyle(_textStyle);

            // Runs before PanelMarking is read into the description, so the text is taken after
            // the mark service has handled the panel.
            _caeMarkableService.MarkObject(panel);

            descText.SetText(panel.PanelMarking);
            return slotBlock;
        }

        /// <summary>
        /// Case order matters. The organizer cases come first, so a one-slot organizer gets the
        /// organizer block, while larger organizers get nothing. Other panels of size 1 or 2 get
        /// generic blocks, and any other size draws no picture.
        /// </summary>
        private void MakeDefaultSlot(IScsPanel panel, Point3d position)
        {
            switch (panel)
            {
                case ScsOrganaizerPanel when (panel.SlotSize == 1):
                    _page.MakeBlock(PanelViewFileName, "PANEL_ORGANAZER_DEFAULT", position);
                    break;
                case ScsOrganaizerPanel:
                    break;
                case ({SlotSize: 1}):
                    _page.MakeBlock(PanelViewFileName, "DEFAULT_EMPTY_ONE", position);
                    break;
                case ({SlotSize: 2}):
                    _page.MakeBlock(PanelViewFileName, "DEFAULT_EMPTY_TWO", position);
                    break;
            }
        }

        /// <summary>
        /// Joins the provider's directory with the given file name; used for both library drawings.
        /// </summary>
        private string GetFullPath(string fileName)
        {
            return PathCombiner.Combine(_defaultFilePathProvider.GetDirectory(), fileName);
        }
    }

    #endregion
}
