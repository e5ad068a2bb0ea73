/*
 * Builds a structural schema drawing in the current CAD document from the project model. DoImpl
 * reads the schema config and prepares its layers. It gets a text style ready, builds the model
 * with ModelCreator and turns it into rows with SchemaGenerator. It then asks the user for an
 * insertion point. Draw inserts a frame block from a template file and works out from the frame's
 * marker widgets how many rows fit on a page. It draws the rows page by page into a complex
 * element, exploding it and inserting a new frame each time a page fills. The config's layers are
 * restored in a finally block once drawing ends, fails or is cancelled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Electrica;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.AddIn.Modul;
using Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;
using Prisarix.OPS.Reports.SchemaReport;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Drawing;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport
{
    [FullLicenseCommand]
    internal sealed class OpsCreateSchemaDwg : DocReportCommand<OpsSchemaReport>
    {
        private readonly IOpsSchemaConfigSettings _opsSchemaConfigSettings;
        private readonly ICadDocumentScale _cadDocumentScale;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly ICaeDocDataProvider _caeDocDataProvider;
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly ICwCadTextStyleMgr _cwCadTextStyleMgr;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IEngProjectService _engEngProjectService;
        private readonly IGlobVarsService _acadServicesGlobVars;
        private readonly IAcadReportService _acadServicesReportService;
        private readonly ICwCadDrawManager _cwCadDrawManager;
        private readonly IAcadNetFactory _netFactory;
        private readonly ICwCadFontManager _fontManager;
        private readonly ICwCadDocService _docService;
        private readonly IAcadCmdService _acadCmdService;

        /// <summary>
        /// The constructor null-checks each of the fifteen services it stores. caeApplication,
        /// messageBoxOutput and docReportSettings go straight to the base class unchecked here.
        /// </summary>
        public OpsCreateSchemaDwg(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IOpsSchemaConfigSettings opsSchemaConfigSettings,
            ICadDocumentScale cadDocumentScale, IWoObjectFactory woObjectFactory, ICaeDocDataProvider caeDocDataProvider, IAcadDBSetter acadDBSetter,
			ICwCadTextStyleMgr textStylesMgr, IScaledSelectionService scaledSelectionService, IEngProjectService engProjectService,
            IGlobVarsService globVarsService, IAcadReportService cadReportService, ICwCadDrawManager caDrawManager,
            IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory, ICwCadFontManager fontManager, ICwCadDocService docService, IAcadCmdService cmdService)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            ThrowIf.Argument.IsNull(docService, nameof(docService));
            ThrowIf.Argument.IsNull(fontManager, nameof(fontManager));
            ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            ThrowIf.Argument.IsNull(opsSchemaConfigSettings, nameof(opsSchemaConfigSettings));
            ThrowIf.Argument.IsNull(cadDocumentScale, nameof(cadDocumentScale));
            ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            ThrowIf.Argument.IsNull(caeDocDataProvider, nameof(caeDocDataProvider));
            ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
            ThrowIf.Argument.IsNull(textStylesMgr, nameof(textStylesMgr));
            ThrowIf.Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));
            ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
            ThrowIf.Argument.IsNull(cadReportService, nameof(cadReportService));
            ThrowIf.Argument.IsNull(caDrawManager, nameof(caDrawManager));
            ThrowIf.Argument.IsNull(cmdService, nameof(cmdService));
            _opsSchemaConfigSettings = opsSchemaConfigSettings;
            _cadDocumentScale = cadDocumentScale;
            _woObjectFactory = woObjectFactory;
            _caeDocDataProvider = caeDocDataProvider;
            _acadDBSetter = acadDBSetter;
            _cwCadTextStyleMgr = textStylesMgr;
            _acadServicesScaledSelection = scaledSelectionService;
            _engEngProjectService = engProjectService;
            _acadServicesGlobVars = globVarsService;
            _acadServicesReportService = cadReportService;
            _cwCadDrawManager = caDrawManager;
            _netFactory = netFactory;
            _fontManager = fontManager;
            _docService = docService;
            _acadCmdService = cmdService;

        }

        /// <summary>
        /// No report pattern is checked, so this check does not block the command.
        /// </summary>
        protected override bool CheckReportPattern() => true;


        public override bool Enabled
        {
            get
            {
	            // The return code of GetCurrentDwg is ignored; the command is enabled only when it
	            // yields a non-empty drawing name.
	            _docService.GetCurrentDwg(out var docName);
                return !string.IsNullOrEmpty(docName);
            }
        }

        public override void DoImpl()
        {
	        // A null config ends the command before the try block, so RestLayers is not called on
	        // a null config.
	        var conf = _opsSchemaConfigSettings.GetDimension();
            if (conf == null)
                return;
            try
            {

                // Создаем
                var schemaCreator = new SchemaGenerator();
                // InitLayers sits inside the try block, so RestLayers in the finally block still
                // runs if layer setup or any later step throws.
                conf.InitLayers();
                var schemaConfigWrp = new SchemaConfigWrp(conf);
                // The static flag is set true when the configured text style could not be made
                // available in the current drawing. Because it is static, its value lasts until
                // the next run of this command sets it again.
                ARect.IsUseDefaultStyle = !CopySchemaTextStyleToCurrentPaper(schemaConfigWrp);
                var modelCreator = new ModelCreator(_netFactory, _acadCmdService);
                // When no model is built, nothing is drawn, but the layers are still restored.
                ItemComposite model = modelCreator.CreateModel();
                if (model != null)
                {
                    var opsSchemaRows = schemaCreator.GenerateRows(model, schemaConfigWrp);
					// The CAD window is activated before CreateSchema asks the user to pick an
					// insertion point.
					CadWindowHelper.ActivateCadWindow(_engEngProjectService);
                    CreateSchema(opsSchemaRows, schemaConfigWrp);
                }
            }
            finally
            {
                conf.RestLayers();
            }
        }

        /// <summary>
        /// Returns true only when the configured style exists in the current drawing, either
        /// because it was already there or because it was cloned from the database with ErrCode.OK.
        /// It returns false when no style name is set, when the name is missing from the database
        /// style list, or when cloning fails. The database check runs first, so a style found only
        /// in the current drawing still returns false.
        /// </summary>
        private bool CopySchemaTextStyleToCurrentPaper(SchemaConfigWrp conf)
        {
            // Если не определены, не определяем
            if (string.IsNullOrEmpty(conf.StyleName))
                return false;
            _cwCadTextStyleMgr.GetDbTextStyles(out var dbStyles);
            // Если стиль не определен в базе, не определяем
            if (dbStyles.All(dbStyle => dbStyle != conf.StyleName))
                return false;
            _cwCadTextStyleMgr.GetCurDocTextStyles(out var curStyles);
            if (curStyles.Any(dbStyle => dbStyle == conf.StyleName))
            {
                // не клонируем
                return true;
            }
            return _cwCadTextStyleMgr.CloneTextStyleFromDb(conf.StyleName) == ErrCode.OK;
        }

        private void CreateSchema([NotNull] IList<OpsSchemaRow> rows, SchemaConfigWrp conf)
        {
            // The document is set on the data provider before drawing so that SetupStamp reads
            // custom field values from this document. The cast throws if DocumentObject does not
            // implement IStampDocument.
            _caeDocDataProvider.Document = (IStampDocument)DocumentObject;
            var startPoint = new Point3d();
	        var message = $"\n{CaeProjectLocalizationDictionary.СУКАЗАТЬТОЧКУВСТАВКИ.GetLocalizedString()}";
	        // If the point pick returns anything other than OK, for example when the user cancels,
	        // nothing is drawn.
	        if (_acadServicesScaledSelection.SelectUserPoint(out startPoint, message) != ErrCode.OK)
                return;
            Draw(rows, startPoint, conf);
        }

        private void Draw([NotNull] IList<OpsSchemaRow> rows, Point3d point, SchemaConfigWrp conf)
        {
            // The template path is UserDataPath\Report\StructureSchema\<BlockName>.dwg. If that
            // file is missing, an error box is shown and nothing is inserted.
            string templateFileName = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, "Report");
            templateFileName = PathCombiner.Combine(templateFileName, "StructureSchema");
            templateFileName = PathCombiner.Combine(templateFileName, conf.BlockName + ".dwg");
            if (!File.Exists(templateFileName))
            {
                string message = string.Format(OpsAddinLocalizationDictionary.НеНайденФайлШаблона___0__.GetLocalizedString(), templateFileName);
                MessageBoxOutput.Show(message, PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            IAcadReportService crs = _acadServicesReportService;
            // A row count of -1 turns paging off, so every row goes onto the first page.
            var rowscount = -1;

            var pageCurrentSpace = crs.CurDocument().MakePageModalSpace(string.Empty);
            if (pageCurrentSpace == null)
                return;
            var cad = _cadDocumentScale;
            double scale = cad.GetPaperScale(_acadDBSetter.GetCurrentPaperId());
            double unit = cad.GetCadUnitSize(_acadDBSetter.GetCurrentPaperId());
            // The insertion point is divided by the CAD unit size, and the block is scaled by
            // scale/unit. For example, with scale 100 and unit 1000, the block scale is 0.1.
            var pageBlock = pageCurrentSpace.MakeBlock(templateFileName, FrameName, point / unit);
            pageBlock.SetScale(scale / unit, scale / unit);

            // Определяем размеры страницы и количество строк на странице
            double paperH = 0;
            double paperOffH = 0;
            double paperW = 0;
            var startOfPage = pageBlock.GetWidget("STARTOFPAGE");
            var endOfPage = pageBlock.GetWidget("ENDOFPAGE");
            var rowStartOfPage = pageBlock.GetWidget("STARTTABLE");
            var rowEndOfPage = pageBlock.GetWidget("ENDTABLE");
            // If any of the four marker widgets is missing, the page sizes stay 0 and paging stays
            // off.
            if ((startOfPage != null) && (endOfPage != null) && (rowStartOfPage != null) && (rowEndOfPage != null))
            {
                // Определяем количество полных страниц
                paperH = (startOfPage.Position.Y - endOfPage.Position.Y) * scale;
                // The table height is divided by the row height, which SchemaConfigWrp has already
                // scaled, and the result is truncated. For example, a marker difference of 200 at
                // scale 2 gives 400; with conf.H 16, 25 rows fit on a page. A row height of 0 or
                // less leaves paging off.
                double paperRealH = ((rowStartOfPage.Position.Y - rowEndOfPage.Position.Y) * scale);
                if (conf.H > 0)
                    rowscount = (int)(paperRealH / conf.H);

                if (rowscount <= 0)
                    rowscount = -1;
                // paperW is the horizontal offset from the page-start marker to the table-start
                // marker, and paperOffH is the vertical offset. Both become the base offset of
                // each row.
                paperW = (rowStartOfPage.Position.X - startOfPage.Position.X) * scale;
                paperOffH = (startOfPage.Position.Y - rowStartOfPage.Position.Y) * scale;
            }

            // Определяем количество страниц, которые нам нужно будет сгенерить...
            int countPage = rowscount > 0 ? (int)Math.Ceiling((double)rows.Count / rowscount) : 1;

            // The first frame is page 1. globRow holds the number of the next page to stamp.
            SetupStamp(pageBlock, 1, countPage);
            var rowIteratorIndex = 0;
            var currentPoint = point;

            // One net is shared by the complex elements of every page. If a complex cannot be
            // created, the method returns and no further rows are drawn.
            var net = _netFactory.NewNet();
            var complex = _woObjectFactory.CreateComplexElement<OpsSchemaComplex>(net, currentPoint);
            if (complex == null) return;
            IDrawContext context = new AcadDrawContext(complex, _fontManager, _cwCadDrawManager);
            // lastRow marks the final row, so it gets an underline even on a page that is not
            // full.
            OpsSchemaRow? lastRow = null;
            if (rows.Count > 0)
                lastRow = rows[rows.Count - 1];

            var globRow = 2;
            foreach (OpsSchemaRow row in rows)
            {
                // Each row's base point is an offset within its page. For example, at index 3 with
                // H 16 and paperOffH 40, Y is 3*16+40 = 88.
                var offset = new Point3d(paperW, rowIteratorIndex * conf.H + paperOffH, 0.0);
                row.BasePoint = offset;
                // With paging on, the first row of each page gets a forced upper line, and the row
                // that fills a page gets a forced underline.
                if (rowscount > 0 && rowIteratorIndex == 0)
                    row.SetUpperlineByForce();
                if ((rowscount > 0) && (rowIteratorIndex >= rowscount - 1))
                    row.SetUnderlineByForce();
                if (lastRow == row)
                    row.SetUnderlineByForce();
                Draw(context, row, currentPoint);

                rowIteratorIndex++;
                // The page is full once the index reaches rowscount. If the row that filled it is
                // the last one, the loop stops so that no empty frame is added.
                if (rowIteratorIndex == rowscount && rowscount > 0)
                {
                    if (lastRow == row)
                        break;

                    // The finished page's complex is exploded before the next one is created. The
                    // next frame is placed paperH plus DistanceBetweenPage below the previous one.
                    complex.ExplodeComplex();
                    currentPoint = new Point3d(currentPoint.X, currentPoint.Y - (paperH + conf.DistanceBetweenPage), currentPoint.Z);
                    var newPageBlock = pageCurrentSpace.MakeBlock(templateFileName, FrameName, currentPoint / unit);
                    newPageBlock.SetScale(scale / unit, scale / unit);
                    SetupStamp(newPageBlock, globRow, countPage);

                    complex = _woObjectFactory.CreateComplexElement<OpsSchemaComplex>(net, currentPoint);
                    if (complex == null) return;
                    context = new AcadDrawContext(complex, _fontManager, _cwCadDrawManager);
                    // The index restarts so that row offsets on the new page start again from its
                    // table marker.
                    rowIteratorIndex = 0;
                    globRow++;
                }

            }

            // The last page's complex is exploded here. This covers both the normal end of the
            // loop and the break on a full last page.
            complex.ExplodeComplex();
        }

        /// <summary>
        /// Writes the page number and the total page count, then each custom field value into the
        /// widget whose name matches the field key. The custom fields are written last, so a field
        /// keyed PAGE or TOTAL_PAGES would overwrite those values.
        /// </summary>
        private void SetupStamp(IRpBlock pageBlock, int index, int count)
        {
            SetBlockText(pageBlock, "PAGE", index.ToString());
            SetBlockText(pageBlock, "TOTAL_PAGES", count.ToString());
            foreach (var pair in _caeDocDataProvider.GetCustomFieldValues())
            {
                SetBlockText(pageBlock, pair.Key, pair.Value);
            }
        }

        private static void SetBlockText(IRpBlock pageBlock, string pageText, string text)
        {
            // Widgets that are missing or are not text widgets are skipped without error.
            var widget = pageBlock.GetWidget(pageText) as IRpText;
            widget?.SetText(text);
        }

        private void Draw([NotNull] IDrawContext context, OpsSchemaRow row, Point3d point)
        {
            row.Draw(context, point);
        }
        /// <summary>
        /// The same frame name is passed to MakeBlock for the first page and for each later page.
        /// </summary>
        private const string FrameName = "OPS_SCHEMA_FRAME";   // Имя фрейма
    }
}
