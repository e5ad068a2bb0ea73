/*
 * Draws a SchemaModel into a new document, using blocks taken from a template DWG. Make opens the
 * template database, creates the document and a model-space page, and places the frame block at
 * the page's BASE widget. Each column block is then placed at the NEXT widget of the block before
 * it, and level blocks are placed recursively at named widgets inside their parent blocks. At each
 * step, "<name>" placeholders in block texts are filled from the text widgets collected along the
 * way. The fields _page, _schemaDoc and SchemaFileName are shared by these methods, and they are
 * valid only during one Make call.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;

namespace Prisarix.Electrica
{
    public sealed class SchemaDwgMaker
    {
        public SchemaDwgMaker(IProjectSettingService projectSettingService,
                                IAcadDBSetter dbSetter,
                                IAcadReportService acadReportService,
                                ICwDatabaseInfo cwDatabaseInfo,
                                IProgressShowerFactory progressShowerFactory)
        {
            Guard.ThrowIf.Argument.IsNull(progressShowerFactory, nameof(progressShowerFactory));
            Guard.ThrowIf.Argument.IsNull(cwDatabaseInfo, nameof(cwDatabaseInfo));
            Guard.ThrowIf.Argument.IsNull(acadReportService, nameof(acadReportService));
            Guard.ThrowIf.Argument.IsNull(dbSetter, nameof(dbSetter));
            Guard.ThrowIf.Argument.IsNull(projectSettingService, nameof(projectSettingService));

            _projectSettingService = projectSettingService;
            _acadDBSetter = dbSetter;
            _acadServicesReportService = acadReportService;
            _cwDatabaseInfo = cwDatabaseInfo;
            _progressShowerFactory = progressShowerFactory;
        }

        #region Свойства

        /// <summary>
        /// Page template name passed to MakePageModalSpace; it can be changed before Make is
        /// called.
        /// </summary>
        public string PageFileName { get; set; } = @"A3(297x420)_empty";

        #endregion

        /// <summary>
        /// A null file name throws, but an empty one returns quietly after the explode setting has
        /// been read.
        /// </summary>
        public void Make(string schemaFileName, SchemaModel schema)
        {
            Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));
            Guard.ThrowIf.Argument.IsNull(schemaFileName, nameof(schemaFileName));

            SchemaFileName = schemaFileName;

            _doBlockExplode = _projectSettingService.ProjectSettings.DoBlockExplodeOfSchema;

            if (string.IsNullOrEmpty(SchemaFileName))
            {
                return;
            }

            // One progress step covers the frame and one covers each column; for example, 4
            // columns give a maximum of 5, matching the increments in MakeSchema.
            _progressShowerFactory
                .CreateSynchronousInstance(new ProgressBarOptions
                {
                    HeaderText = ElectricaAddInLocalizationDictionary.СозданиеПринципиальнойСхемы.GetLocalizedString(),
                    ProgressMaximum = schema.Columns.Count + 1, //строки, отвечающие за обработку колонок схемы и часть блока с основной надписью
                })
                .Start
                (
                    state =>
                    {
                        #region Инит

                        // If the template database does not open, the work ends with no document
                        // and no error reported to the caller.
                        var err = _acadDBSetter.OpenDataBase(SchemaFileName, false, true);

                        if (err != ErrCode.eOk)
                        {
                            return;
                        }

                        #endregion

                        // An exception while drawing goes on to the caller. The finally block
                        // still closes the template database.
                        try
                        {
                            #region Создаем листы с схемой

                            if (!MakeDocument())
                            {
                                return;
                            }

                            // The document is disposed when drawing ends, including on the early
                            // return when the BASE widget is missing.
                            using (_schemaDoc)
                            {
                                #region Блок с подписями под основной надписью

                                // The page template must contain a widget named BASE; its position
                                // is where the frame block is inserted.
                                var doc = _page.GetWidget(BaseWidgetName);

                                if (doc == null)
                                {
                                    return;
                                }

                                var pos = doc.Position;

                                var last = MakeSchema(pos, schema, state);
                                pos = new Point3d(last.X + 50, last.Y, last.Z);

                                #endregion
                            }
                            #endregion
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        finally
                        {
                            _acadDBSetter.CloseDataBase(SchemaFileName);
                        }
                    }
                );
        }

        private Point3d MakeSchema(Point3d pos, SchemaModel schema, IProgressState state)
        {
            // A copy is made so the frame and columns share a list that the schema's own
            // collection does not see changed.
            var twl = new List<SchemaTextWidget>(schema.TextWidgets);

            // If the frame block is missing, the columns start at the BASE position itself.
            var block = MakeDocFrame(pos, schema);
            if (block != null)
            {
                MakeTextWidgets(block, twl);
                var doc2 = block.GetWidget(NextWidgetName);
                if (doc2 != null)
                {
                    pos = doc2.Position;
                }
            }

            var last = pos;
            state.ProgressValue++;

            foreach (var schemaColumn in schema.Columns)
            {
                last = MakeColumn(last, schemaColumn, twl);
                state.ProgressValue++;
            }

            // Gives the X where the last column ended, but keeps the Y and Z of the first column's
            // start.
            return new Point3d(last.X, pos.Y, pos.Z);
        }

        /// <summary>
        /// For each text in the block, every "&lt;name&gt;" is replaced by the value of each widget
        /// in list order. Example: with widgets [N="QF1", N="QF2"], "Feeder &lt;N&gt;" becomes
        /// "Feeder QF1", because the second widget no longer finds a placeholder. So earlier
        /// entries win when names repeat.
        /// </summary>
        private void MakeTextWidgets(IRpBlock block, List<SchemaTextWidget> textWidgets)
        {
            for (var i = 0; i < block.GetWidgetCount(); i++)
            {
                if (!(block.GetWidget(i) is IRpText rpText))
                {
                    continue;
                }

                var txt = rpText.OriginalText;

                foreach (var textWidget in textWidgets)
                {
                    txt = txt.Replace("<" + textWidget.WidgetName + ">", textWidget.WidgetValue);
                }

                rpText.OriginalText = txt;
            }
        }

        private Point3d MakeColumn(Point3d pos, SchemaColumn column, List<SchemaTextWidget> textWidgets)
        {
            // Copies the list so column widgets do not carry over into later columns; they are
            // appended, so on repeated names the schema-level values still win.
            var lsTextWidgets = new List<SchemaTextWidget>();
            lsTextWidgets.AddRange(textWidgets);

            var block = _page.MakeBlock(SchemaFileName, column.BlockName, pos);
            if (block == null)
            {
                // If the block is missing, the same point is returned, so the next column is drawn
                // where this one would have been.
                return pos;
            }

            lsTextWidgets.AddRange(column.TextWidgets);
            MakeTextWidgets(block, lsTextWidgets);

            var levels = new List<SchemaColumnLevel>(column.Levels);

            MakeLevels(levels, block, lsTextWidgets);

            // NEXT is read before the optional explode, and it gives the start point for the
            // following column.
            var doc2 = block.GetWidget(NextWidgetName);
            if (doc2 != null)
            {
                pos = doc2.Position;
            }

            if (_doBlockExplode)
            {
                block.Explode();
            }

            return pos;
        }

        /// <summary>
        /// Places each level at its anchor widget in the parent block and then recurses into the
        /// new block. The list passed down is all sibling levels plus this level's children, minus
        /// this level. Example: with levels [A, B], placing A recurses with [B, A's children]
        /// inside A's block, so B is drawn there too if A's block has B's widget.
        /// </summary>
        private void MakeLevels(List<SchemaColumnLevel> levels, IRpBlock block, IEnumerable<SchemaTextWidget> textWidgets)
        {
            var lsTextWidgets = new List<SchemaTextWidget>();
            lsTextWidgets.AddRange(textWidgets);

            foreach (var level in levels)
            {
                // A level without a block name or an anchor widget is skipped, and so are its
                // children.
                if (string.IsNullOrEmpty(level.BlockName) || string.IsNullOrEmpty(level.WidgetName))
                {
                    continue;
                }

                var doc1 = block.GetWidget(level.WidgetName);

                if (doc1 == null)
                {
                    continue;
                }

                var nblock = MakeBlock(level, doc1.Position);

                if (nblock == null)
                {
                    continue;
                }

                // Inserted at the front so a level's own values win over inherited ones. This list
                // is not reset between loop passes, so a later sibling also sees the widgets of
                // earlier siblings, placed behind its own.
                lsTextWidgets.InsertRange(0, level.TextWidgets);
                MakeTextWidgets(nblock, lsTextWidgets);

                var buf = new List<SchemaColumnLevel>(levels);
                buf.AddRange(level.Levels);

                MakeLevels(buf.Where(l => l != level).ToList(), nblock, lsTextWidgets);
            }
        }

        /// <summary>
        /// Tries the current block name first, then each old name in order, and returns the first
        /// block that could be made, or null.
        /// </summary>
        private IRpBlock MakeBlock(SchemaColumnLevel level, Point3d position)
        {
            var nblock = _page.MakeBlock(SchemaFileName, level.BlockName, position);
            if (nblock != null)
            {
                return nblock;
            }

            foreach (var blockName in level.OldBlockNames)
            {
                nblock = _page.MakeBlock(SchemaFileName, blockName, position);
                if (nblock != null)
                {
                    return nblock;
                }
            }

            return null;
        }

        /// <summary>
        /// The frame is a block from the template, named by the model and placed at the BASE point.
        /// </summary>
        private IRpBlock MakeDocFrame(Point3d posBase, SchemaModel schema)
        {
            return _page.MakeBlock(SchemaFileName, schema.DocFrameBlockName, posBase);
        }

        /// <summary>
        /// The default value is replaced by the schema style's text style on every MakeDocument
        /// call.
        /// </summary>
        private string _textStyle = @"Standart";
        private IRpDocument _schemaDoc;
        private IRpPage _page;
        /// <summary>
        /// Overwritten from project settings at the start of each Make; if true, each column block
        /// is exploded after it is filled.
        /// </summary>
        private bool _doBlockExplode = true;
        private readonly IProgressShowerFactory _progressShowerFactory;
        private readonly ICwDatabaseInfo _cwDatabaseInfo;
        /// <summary>
        /// Resets the page and document, creates a new document, loads the schema text style into
        /// it and creates the page. It then sets the paper scale to 1. It returns false if the
        /// document or the page could not be created.
        /// </summary>
        private bool MakeDocument()
        {
            _schemaDoc = null;
            _page = null;

            _textStyle = _acadServicesReportService.GetTextStyle(Prisarix.Electrica.ElTextStyles.SCHEMA_STYLE);
            _acadServicesReportService.GetTextHeight(Prisarix.Electrica.ElTextStyles.SCHEMA_STYLE);
            _schemaDoc = _acadServicesReportService.MakeDocument();
            if (_schemaDoc == null)
            {
                return false;
            }

            _acadServicesReportService.LoadTextStyleToCurrentDocument(_textStyle);

            _page = _schemaDoc.MakePageModalSpace(PageFileName);
            if (_page == null)
            {
                return false;
            }

            _cwDatabaseInfo.GetPaperScale();
            _cwDatabaseInfo.SetPaperScale(1);

            return true;
        }

        /// <summary>
        /// BASE marks where the frame goes on the page; NEXT marks, inside a frame or column block,
        /// where the next column starts.
        /// </summary>
        private const string BaseWidgetName = "BASE";
        private const string NextWidgetName = "NEXT";

        #region Свойства

        /// <summary>
        /// Set by Make; it is the template file that every block is taken from.
        /// </summary>
        public string SchemaFileName { get; set; }

        #endregion

        private readonly IProjectSettingService _projectSettingService;
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly IAcadReportService _acadServicesReportService;
    }
}
