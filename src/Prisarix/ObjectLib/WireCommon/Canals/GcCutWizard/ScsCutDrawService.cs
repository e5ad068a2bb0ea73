/*
 * Draws a cable-tray cross-section ("cut") into an AutoCAD complex object, then adds dimensions, a
 * title note and optional per-plain cable notes. Generate is the entry point: it checks the cut
 * belongs to the current paper, picks an empty picture or a full drawing, and works out the base
 * level. Draw clears the cut, has the picture generator draw the mount system through an
 * AcadDrawContext, places each returned Dimension against the cut's bounding box, rescales the
 * view, and then positions notes around the new extents. The PlainPos property is set by Draw and
 * read by the dimension helpers, so those helpers depend on Draw having run first.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Cad.Impl;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.SectionGenerator;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.SCS;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Drawing;
using Prisarix.Studio.NoteCore;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Canals.GcCutWizard
{
    /// <summary>
    /// Registered as a component and built with its collaborators injected; it holds no per-cut
    /// data except PlainPos, so each call works on whatever ScsTraceCut it is given.
    /// </summary>
    [Prisarix.Utils.Component]
    public sealed class ScsCutDrawService : IScsCutDrawService
    {
        private readonly ICadDocumentScale _documentScale;
        private readonly ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.SectionGenerator.IPictureGenarator _pictureGenerator;
        private readonly INoteService _noteService;
        private readonly IAcadWoLinker _acadWoLinker;
        private readonly IWoUgoManager _woUgoManager;
        private readonly IGlobVarsService _globVarsService;
        private readonly IWoAttributeManager _woAttributeManager;
        private readonly IWoFactory _woFactory;
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly ICwCadFontManager _cwCadFontManager;
        private readonly ICwCadDrawManager _cwCadDrawManager;

        public ScsCutDrawService(ICadDocumentScale documentScale,
            ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.SectionGenerator.IPictureGenarator pictureGenerator,
            INoteService noteService, IAcadWoLinker acadWoLinker, IWoUgoManager woUgoManager,
            IGlobVarsService globVarsService, IWoAttributeManager woAttributeManager, IWoFactory woFactory, IAcadDBSetter acadDBSetter,
            ICwCadFontManager cwCadFontManager, ICwCadDrawManager cwCadDrawManager)
        {
            // Nine of the eleven dependencies are checked here; any null among them throws before
            // anything is stored.
            Guard.ThrowIf.Argument.IsNull(documentScale, "documentScale");
            Guard.ThrowIf.Argument.IsNull(pictureGenerator, "pictureGenerator");
            Guard.ThrowIf.Argument.IsNull(noteService, "noteService");
            Guard.ThrowIf.Argument.IsNull(acadWoLinker, "acadWoLinker");
            Guard.ThrowIf.Argument.IsNull(woUgoManager, "woUgoManager");
            Guard.ThrowIf.Argument.IsNull(globVarsService, "globVarsService");
            Guard.ThrowIf.Argument.IsNull(woAttributeManager, "woAttributeManager");
            Guard.ThrowIf.Argument.IsNull(woFactory, "woFactory");
            Guard.ThrowIf.Argument.IsNull(acadDBSetter, "acadDBSetter");


            _documentScale = documentScale;
            _pictureGenerator = pictureGenerator;

            _noteService = noteService;
            _acadWoLinker = acadWoLinker;
            _woUgoManager = woUgoManager;
            _globVarsService = globVarsService;
            _woAttributeManager = woAttributeManager;
            _woFactory = woFactory;
            _acadDBSetter = acadDBSetter;
            _cwCadFontManager = cwCadFontManager;
            _cwCadDrawManager = cwCadDrawManager;
        }

        /// <summary>
        /// Paper scale divided by the CAD unit size for the paper, e.g. scale 100 with unit size
        /// 1000 gives 0.1; it is passed as the last argument of every AddDimensionToComplex call
        /// and drives DrawEmptyImage's scaling.
        /// </summary>
        private double CadScaleToUnitSize(int paperId)
        {
            return _documentScale.GetPaperScale(paperId) / _documentScale.GetCadUnitSize(paperId);
        }

        /// <summary>
        /// Raw paper scale for the paper, used to turn CutOptions gaps (between notes, title
        /// offset) into drawing units and as the numerator in ScaleCut.
        /// </summary>
        private double CadScale(int paperId)
        {
            return _documentScale.GetPaperScale(paperId);
        }

        /// <summary>
        /// Which side the plains lie on for the current Draw call: Left when mirrored, Right
        /// otherwise; PLAIN and PLAIN_BACK positions in the dimension helpers are resolved against
        /// it.
        /// </summary>
        private PlainPosType PlainPos { get; set; }

        private void Draw(ScsTraceCut scsTraceCut, ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem.DbGcMountSystem gcSystem, double baseLevel, bool mirror)
        {
            // Switches the active database to the cut's paper for the whole drawing pass, and the
            // using block restores it even if drawing throws.
            using (new DisposableDataBaseSetter(scsTraceCut.AcId.paperId, _acadDBSetter))
            {
                try
                {
                    // Existing geometry is removed first so that repeated generation does not
                    // stack pictures in the same complex.
                    scsTraceCut.Clear();

                    // The dimension style is loaded from cutsecdimstyle.dwg under the UGO root
                    // path into the paper's database before any dimension is added that refers to
                    // CutOptions.DimensionStyle.
                    string dirFullName = OS.PathCombiner.Combine(_globVarsService.UgoRootPath, "cutsecdimstyle.dwg");
                    _woUgoManager.CopyDimStyleToDb(
                        Platform.Localization.LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.yacheyka_na_sheme_ne_assotsiirovana_s_simvolom),
                        dirFullName, scsTraceCut.AcId.paperId);

                    // CheckEvents and CommandEnded are called as a pair here, again after scaling,
                    // and once more in the finally block so they also run when drawing fails.
                    _acadWoLinker.CheckEvents();
                    _acadWoLinker.CommandEnded();

                    IDrawContext drawContext = new AcadDrawContext(scsTraceCut, _cwCadFontManager, _cwCadDrawManager);

                    // Must be set before the dimension loop below, since DrawVerticalDimension and
                    // DrawHieghtDimension read it.
                    PlainPos = mirror ? PlainPosType.Left : PlainPosType.Right;

                    CadPictureGenaratorOptions options = new CadPictureGenaratorOptions
                    {
                        BaseLevel = baseLevel,
                        IsMirrow = mirror,
                        DrawInstallType = scsTraceCut.CutOptions.DrawFootplate
                    };

                    double toUnitMillimeters;
                    // The generator draws into the context and returns the dimensions to place,
                    // plus the factor converting its units to millimeters, used for dimension
                    // offsets and scaling.
                    IEnumerable<Dimension> dimensions = _pictureGenerator.GenerateCadPicture(drawContext, gcSystem, options,
                        out toUnitMillimeters);

                    Point3d minPoint = default(Point3d), maxPoint = default(Point3d);
                    scsTraceCut.CalcBoundBox(out minPoint, out maxPoint);

                    // Both corners are shifted by the cut's center, so the edges the dimension
                    // helpers use are expressed relative to GetCenter().
                    minPoint = minPoint - scsTraceCut.GetCenter();
                    maxPoint = maxPoint - scsTraceCut.GetCenter();

                    foreach (Dimension dimension in dimensions)
                    {
                        // Offsets from CutOptions are multiplied by the cut scale times the unit
                        // factor, e.g. Scale 25 and factor 2 turn an offset of 3 into 150.
                        DrawDimension(scsTraceCut, dimension, minPoint, maxPoint, scsTraceCut.Scale * toUnitMillimeters);
                    }

                    // Scaling happens after dimensions are added, so the dimensions are rescaled
                    // together with the picture.
                    ScaleCut(scsTraceCut, toUnitMillimeters);

                    _acadWoLinker.CheckEvents();
                    _acadWoLinker.CommandEnded();

                    // The bounding box is recomputed in absolute coordinates because scaling
                    // changed the extents; the title and notes are placed against these new
                    // bounds.
                    scsTraceCut.CalcBoundBox(out minPoint, out maxPoint);
                    DrawTitle(scsTraceCut, minPoint, maxPoint);

                    if (scsTraceCut.DrawPlainNotes)
                    {
                        DrawNotes(scsTraceCut, gcSystem, minPoint, maxPoint);
                    }

                }
                finally
                {
                    _acadWoLinker.CheckEvents();
                    _acadWoLinker.CommandEnded();
                }
            }
        }

        private void ScaleCut(ScsTraceCut scsTraceCut, double picScale)
        {
            // Stays 1, meaning no scaling, unless paper scale, cut scale and picture scale are all
            // positive.
            double relativeScale = 1;
            double paperScale = CadScale(scsTraceCut.AcId.paperId);

            if (paperScale > 0 && scsTraceCut.Scale > 0 && picScale > 0)
                relativeScale = paperScale / (picScale * scsTraceCut.Scale);

            scsTraceCut.ScaleView(relativeScale);
        }

        private void DrawNotes(ScsTraceCut scsTraceCut, ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem.DbGcMountSystem gcSystem,
            Point3d cMinPoint,
            Point3d cMaxPoint)
        {
            // Without a trace or a mount system there is nothing to groom, so no notes are drawn.
            IScsWireTraceSegment trace = scsTraceCut.Trace;
            if (trace == null)
                return;

            if (gcSystem == null)
                return;

            // Grooming state is reset before this trace is groomed, so earlier results do not mix
            // into this cut's spaces.
            WireGroomer.ResetGrooming();
            GroomingItem groomingItem = trace.DoGrooming();

            Dictionary<string, PlainGroomedCables> plainDic = new Dictionary<string, PlainGroomedCables>();

            // One PlainGroomedCables per plain label; if two plains share a label, the later one's
            // spaces overwrite Spaces on the same entry before FillCablesList runs again.
            foreach (DbGcSystemPlain plain in gcSystem.Plains)
            {
                PlainGroomedCables plainGroomedCables = GetPlainSpace(plain.Label, plainDic);

                plainGroomedCables.Spaces = groomingItem.GetSpacesByPlainName(plain.Label);

                plainGroomedCables.FillCablesList();
            }

            List<AcadAttributeNote> notes = new List<AcadAttributeNote>();
            // The pattern named in CutOptions is tried first; when it is missing or not a
            // CaeNotePatternItem, the first pattern registered for PlainGroomedCables is used.
            CaeNotePatternItem notePattern = _noteService.GetPattern().GetPatternItem(typeof(PlainGroomedCables), scsTraceCut.CutOptions.NotePattern) as CaeNotePatternItem;

            if (notePattern == null)
            {
                List<NotePatternItem> notePatternItems = _noteService.GetPattern().GetPatternItems(typeof(PlainGroomedCables));
                if (notePatternItems.Count > 0)
                {
                    notePattern = notePatternItems[0] as CaeNotePatternItem;
                }
            }

            // With no usable pattern the grooming above has still run, but no notes are created.
            if (notePattern == null) return;

            foreach (PlainGroomedCables plainGroomedCables in plainDic.Values)
            {
                // Plains with no cables get no note.
                if (plainGroomedCables.Cables.Count == 0) continue;

                AcadAttributeNote note = CreateNote(scsTraceCut, notePattern, plainGroomedCables, plainGroomedCables.PlainName, scsTraceCut.CutOptions.NoteTextSize);

                notes.Add(note);
                // Each note is saved right after creation at the origin; the layout loop below
                // only moves it.
                note.SaveMe();
            }

            // maxX tracks the right edge of the current note column; it starts at the cut's right
            // edge.
            double maxX = cMaxPoint.X;
            double newMinX = maxX + scsTraceCut.CutOptions.CutBetweenNotes * CadScale(scsTraceCut.AcId.paperId);
            // The first note column starts one gap (CutBetweenNotes times paper scale) to the
            // right of the cut, level with its top.
            Point3d insertPoint = new Point3d(newMinX, cMaxPoint.Y, cMaxPoint.Z);

            Point3d min = default(Point3d), max = default(Point3d);
            foreach (AcadAttributeNote note in notes)
            {
                Point3d curInsertPoint = new Point3d(insertPoint);
                note.GetBoundBox(out min, out max);

                double height = max.Y - min.Y;
                // A note is stacked below the previous one only if its bottom stays above the
                // cut's bottom; otherwise a new column is started to the right of the widest note
                // so far, with its top at the cut's top. E.g. top 50, bottom 0, gap 20, height 15:
                // first note at Y 35, next insert Y 15, and 15 - 15 is not above 0, so the second
                // note starts a new column at Y 35.
                if (curInsertPoint.Y - height > cMinPoint.Y)
                {
                    curInsertPoint = new Point3d(curInsertPoint.X, curInsertPoint.Y - height, curInsertPoint.Z);
                }
                else
                {
                    double cutX = maxX + scsTraceCut.CutOptions.CutBetweenNotes * CadScale(scsTraceCut.AcId.paperId);
                    double cutY = cMaxPoint.Y - (max.Y - min.Y);
                    curInsertPoint = new Point3d(cutX, cutY, curInsertPoint.Z);
                }

                note.Position = new Point3d(curInsertPoint.X, curInsertPoint.Y, curInsertPoint.Z);
                // Called after the note is moved, so its box reflects the final position.
                maxX = GetColMaxX(maxX, note);

                double yOffset = scsTraceCut.CutOptions.CutBetweenNotes * CadScale(scsTraceCut.AcId.paperId);
                // The next insert point sits one gap below the note just placed.
                insertPoint = new Point3d(curInsertPoint.X, curInsertPoint.Y - yOffset, curInsertPoint.Z);
            }
        }

        private AcadAttributeNote CreateNote(Acad.Objects.AcadComplex scsTraceCut, CaeNotePatternItem patternItem, object objForNote, string noteTitleName, double noteTextSize)
        {
            CadNoteTypeList noteViewType = patternItem.NoteViewType;

            AcadNoteLineArrow arrowtype = patternItem.ArrowType;
            // Without an outline the arrow type is forced to No regardless of the pattern's arrow.
            if (patternItem.HasOutLine == false)
            {
                arrowtype = AcadNoteLineArrow.No;
            }

            List<string> notetext = new List<string>();
            // The note text is produced by running the pattern against the given object (a
            // PlainGroomedCables or the cut itself).
            notetext.AddRange(patternItem.Process(objForNote));

            // A borderless type whose pattern still asks for a rectangle border and no split line
            // is changed to TextWithBorder, and two empty lines are appended to the text.
            if (noteViewType == CadNoteTypeList.TextNoBorder && patternItem.HasRectBorder && !patternItem.HasSplitLine)
            {
                noteViewType = CadNoteTypeList.TextWithBorder;
                notetext.Add(String.Empty);
                notetext.Add(String.Empty);
            }

            string[] strings = notetext.ToArray();

            // Sets the current text style before the note is added, so the new note picks it up.
            _woAttributeManager.SetCurrentTextStyle(patternItem.TextStyle, patternItem.TextHeight);

            // The note is attached to the cut at the origin; callers position it afterwards.
            GlobalId globalId = _woAttributeManager.AddNoteToObject(scsTraceCut.AcId, (int)noteViewType,
                String.Empty, (int)arrowtype, strings, new Point3d(0d, 0d, 0d), _noteService.NoteShift);

            ObjectId objId = _woFactory.GetIdByHandle(globalId.handle);
            // The new entity is added to the complex so that it belongs to the cut, and Clear on
            // the next run removes it with the rest.
            scsTraceCut.AddObjectToComplex(objId);

            AcadAttributeNote note = ((AcadNetNode)scsTraceCut).Net.OpenObject(globalId) as AcadAttributeNote;
            // Returns null if the opened object is not an AcadAttributeNote; the flags below are
            // then not applied.
            if (note == null)
                return null;

            note.TitleName = noteTitleName;

            note.IsLine = patternItem.HasSplitLine;
            note.IsBorder = patternItem.HasRectBorder;
            note.IsUnderlineML = patternItem.HasShelfLines;
            note.TextSize = noteTextSize;

            return note;
        }

        private PlainGroomedCables GetPlainSpace(string plainName, IDictionary<string,PlainGroomedCables> plainDic)
        {
            PlainGroomedCables res;
            // Get-or-create: a label seen before returns the same instance, so data for one label
            // is held by one entry.
            if (plainDic.TryGetValue(plainName, out res))
                return res;

            res = new PlainGroomedCables {PlainName = plainName};
            plainDic.Add(plainName, res);

            return res;
        }

        private double GetColMaxX(double colMaxX, AcadAttributeNote note)
        {
            Point3d min = default(Point3d), max = default(Point3d);

            // The out arguments are in the opposite order from the other GetBoundBox calls, so the
            // local min receives the corner those callers name max; the column width therefore
            // grows to the note's right edge.
            note.GetBoundBox(out max, out min);

            if (colMaxX < min.X)
                colMaxX = min.X;

            return colMaxX;
        }

        private void DrawDimension(ScsTraceCut scsTraceCut, Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
        {
            // Each dimension type goes to its own helper, which decides from CutOptions whether it
            // is drawn at all; any other type throws ArgumentOutOfRangeException and aborts Draw.
            switch (dimension.DimensionType)
            {
                case DimensionType.DrawVertucal:
                    DrawVerticalLevelsDimension(scsTraceCut, dimension, minPoint, maxPoint, scale);
                    return;
                case DimensionType.StandHeight:
                    DrawStandDimension(scsTraceCut, dimension, minPoint, maxPoint, scale);
                    return;
                case DimensionType.PlaintBottomHeight:
                    DrawPlaintBottomDimension(scsTraceCut, dimension, minPoint, maxPoint, scale);
                    return;
                case DimensionType.LevelHeight:
                    DrawLevelDimension(scsTraceCut, dimension, minPoint, maxPoint, scale);
                    return;
                case DimensionType.Height:
                    DrawElevationDimension(scsTraceCut, dimension, minPoint, maxPoint, scale);
                    return;
                case DimensionType.DrawHorizontalScale:
                    DrawHorizontalDimensionWithScale(scsTraceCut, dimension, minPoint, maxPoint, scale);
                    return;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void DrawVerticalLevelsDimension(ScsTraceCut scsTraceCut, Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
        {
            DrawVerticalDimension(scsTraceCut, dimension, minPoint, maxPoint, scale, VertucalSizeType.LEVELS, scsTraceCut.CutOptions.CutVerticalChain);
        }

        private void DrawStandDimension(ScsTraceCut scsTraceCut, Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
        {
            DrawVerticalDimension(scsTraceCut, dimension, minPoint, maxPoint, scale, VertucalSizeType.CLEARANCE, scsTraceCut.CutOptions.VerticalChainVerticalClearance);
        }

        private void DrawVerticalDimension(ScsTraceCut scsTraceCut, Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale,
            VertucalSizeType vertucalSizeType, double offset)
        {
            // Drawn only when the option matches the requested kind or is LEVELS_CLEARANCE, which
            // allows both level and clearance chains.
            if (scsTraceCut.CutOptions.VertucalSizeType != vertucalSizeType && scsTraceCut.CutOptions.VertucalSizeType != VertucalSizeType.LEVELS_CLEARANCE)
                return;

            if (scsTraceCut.CutOptions.VertucalSizePositionType == VertucalSizePositionType.NONE)
                return;

            double localOffset = offset * scale;

            Point3d firstPoint, secondPoint, textPoint;
            // Goes on the left edge for LEFT, for PLAIN when plains are on the left, or for
            // PLAIN_BACK when plains are on the right; every other case uses the right edge.
            if ((scsTraceCut.CutOptions.VertucalSizePositionType == VertucalSizePositionType.PLAIN && PlainPos == PlainPosType.Left)
                || (scsTraceCut.CutOptions.VertucalSizePositionType == VertucalSizePositionType.PLAIN_BACK && PlainPos == PlainPosType.Right)
                || scsTraceCut.CutOptions.VertucalSizePositionType == VertucalSizePositionType.LEFT)
            {
                firstPoint = new Point3d(minPoint.X, dimension.FirstPoint.Y, 0d);
                secondPoint = new Point3d(minPoint.X, dimension.SecondPoint.Y, 0d);
                // The text point is pushed outward from the chosen edge by the scaled offset, e.g.
                // offset 3 and scale 50 put it 150 left of the edge.
                textPoint = new Point3d(firstPoint.X - localOffset, firstPoint.Y, 0d);
            }
            else
            {
                firstPoint = new Point3d(maxPoint.X, dimension.FirstPoint.Y, 0d);
                secondPoint = new Point3d(maxPoint.X, dimension.SecondPoint.Y, 0d);
                textPoint = new Point3d(firstPoint.X + localOffset, firstPoint.Y, 0d);
            }

            // The angle of PI/2 makes the dimension vertical; only the Y values of the generated
            // dimension are kept, and X is pinned to the cut's edge.
            scsTraceCut.AddDimensionToComplex(scsTraceCut.CutOptions.DimensionStyle, Math.PI / 2, firstPoint, secondPoint,
                textPoint, dimension.StrValue, CadScaleToUnitSize(scsTraceCut.AcId.paperId));
        }

        private void DrawPlaintBottomDimension(ScsTraceCut scsTraceCut, Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
        {
            // Plain-bottom dimensions appear only for PLAINS or PLAINS_CLEARANCE and use the
            // horizontal chain offset.
            if (scsTraceCut.CutOptions.HorizontalSizeType != HorizontalSizeType.PLAINS && scsTraceCut.CutOptions.HorizontalSizeType != HorizontalSizeType.PLAINS_CLEARANCE)
                return;

            double yOffsetForDimension = scsTraceCut.CutOptions.CutHorizontalChain * scale;

            DrawHorizontalDimensionWithOffset(scsTraceCut, dimension, minPoint, maxPoint, yOffsetForDimension);
        }

        private void DrawHorizontalDimensionWithScale(ScsTraceCut scsTraceCut, Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
        {
            // Clearance dimensions appear only for CLEARANCE or PLAINS_CLEARANCE and use the
            // horizontal clearance offset.
            if (scsTraceCut.CutOptions.HorizontalSizeType != HorizontalSizeType.CLEARANCE && scsTraceCut.CutOptions.HorizontalSizeType != HorizontalSizeType.PLAINS_CLEARANCE)
                return;

            double yOffsetForDimension = scsTraceCut.CutOptions.HorizontalChainHorizontalClearance * scale;

            DrawHorizontalDimensionWithOffset(scsTraceCut, dimension, minPoint, maxPoint, yOffsetForDimension);
        }

        private void DrawHorizontalDimensionWithOffset(ScsTraceCut scsTraceCut, Dimension dimension, Point3d minPoint, Point3d maxPoint, double offset)
        {
            if (scsTraceCut.CutOptions.HorizontalSizePositionType == HorizontalSizePositionType.NONE)
                return;

            Point3d firstPoint, secondPoint, textPoint;
            // FOOTPLATE_BACK and BOTTOM place the dimension on the bottom edge with text below;
            // every other non-NONE position uses the top edge with text above.
            if (scsTraceCut.CutOptions.HorizontalSizePositionType == HorizontalSizePositionType.FOOTPLATE_BACK || scsTraceCut.CutOptions.HorizontalSizePositionType == HorizontalSizePositionType.BOTTOM)
            {
                firstPoint = new Point3d(dimension.FirstPoint.X, minPoint.Y, 0d);
                secondPoint = new Point3d(dimension.SecondPoint.X, minPoint.Y, 0d);
                textPoint = new Point3d(firstPoint.X, firstPoint.Y - offset, 0d);
            }
            else
            {
                firstPoint = new Point3d(dimension.FirstPoint.X, maxPoint.Y, 0d);
                secondPoint = new Point3d(dimension.SecondPoint.X, maxPoint.Y, 0d);
                textPoint = new Point3d(firstPoint.X, firstPoint.Y + offset, 0d);
            }

            // The angle of PI gives a horizontal dimension; X comes from the generated dimension,
            // and Y is pinned to the chosen edge.
            scsTraceCut.AddDimensionToComplex(scsTraceCut.CutOptions.DimensionStyle, Math.PI, firstPoint, secondPoint,
                textPoint, dimension.StrValue, CadScaleToUnitSize(scsTraceCut.AcId.paperId));
        }

        private void DrawElevationDimension(ScsTraceCut scsTraceCut, Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
        {
            // Elevation marks appear only for CLEARANCE or LEVELS_CLEARANCE; DrawLevelDimension
            // below accepts LEVEL or LEVELS_CLEARANCE, so LEVELS_CLEARANCE draws both kinds.
            if (scsTraceCut.CutOptions.AltitudeType != AltitudeType.CLEARANCE && scsTraceCut.CutOptions.AltitudeType != AltitudeType.LEVELS_CLEARANCE)
                return;

            DrawHieghtDimension(scsTraceCut, dimension, minPoint, maxPoint, scale);
        }

        private void DrawLevelDimension(ScsTraceCut scsTraceCut, Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
        {
            if (scsTraceCut.CutOptions.AltitudeType != AltitudeType.LEVEL && scsTraceCut.CutOptions.AltitudeType != AltitudeType.LEVELS_CLEARANCE)
                return;

            DrawHieghtDimension(scsTraceCut, dimension, minPoint, maxPoint, scale);
        }

        private void DrawHieghtDimension(ScsTraceCut scsTraceCut, Dimension dimension, Point3d minPoint, Point3d maxPoint, double scale)
        {
            if (scsTraceCut.CutOptions.AltitudePositionType == AltitudePositionType.NONE)
                return;

            // The side is chosen with the same rule as for vertical dimensions, using the altitude
            // position options.
            bool showLeft = (scsTraceCut.CutOptions.AltitudePositionType == AltitudePositionType.PLAIN && PlainPos == PlainPosType.Left)
                            || (scsTraceCut.CutOptions.AltitudePositionType == AltitudePositionType.PLAIN_BACK && PlainPos == PlainPosType.Right)
                            || scsTraceCut.CutOptions.AltitudePositionType == AltitudePositionType.LEFT;

            Point3d p1, p2;
            // p2 lies on the dimension's height, CutAltitude times scale outward from the edge; p1
            // is passed again as the text point.
            var offset = scsTraceCut.CutOptions.CutAltitude * scale;
            if (showLeft)
            {
                p1 = new Point3d(minPoint.X, dimension.FirstPoint.Y, 0d);
                p2 = new Point3d(p1.X - offset, p1.Y, p1.Z);
            }
            else
            {
                p1 = new Point3d(maxPoint.X, dimension.FirstPoint.Y, 0d);
                p2 = new Point3d(p1.X + offset, p1.Y, p1.Z);
            }

            scsTraceCut.AddDimensionToComplex(scsTraceCut.CutOptions.DimensionStyle, false, p1, p2, p1, dimension.StrValue, CadScaleToUnitSize(scsTraceCut.AcId.paperId));
        }

        private void DrawTitle(ScsTraceCut scsTraceCut, Point3d minPoint, Point3d maxPoint)
        {
            // Anchor is the horizontal middle of the cut's top edge.
            Point3d titlePoint = new Point3d((minPoint.X + maxPoint.X) / 2, maxPoint.Y, 0);
            CaeNotePatternItem notePattern = _noteService.GetPattern().GetPatternItem(typeof(ScsTraceCut), scsTraceCut.CutOptions.TitlePattern) as CaeNotePatternItem;

            if (notePattern == null)
            {
                List<NotePatternItem> notePatternItems = _noteService.GetPattern().GetPatternItems(typeof(ScsTraceCut));
                if (notePatternItems.Count > 0)
                {
                    notePattern = notePatternItems[0] as CaeNotePatternItem;
                }
            }

            if (notePattern == null) return;

            AcadAttributeNote note = CreateNote(scsTraceCut, notePattern, scsTraceCut, Platform.Localization.LocalizationManager.Localize(PlatformLocalizationDictionary.NoteWindowTitle), scsTraceCut.CutOptions.TitleTextSize);
            Point3d min = default(Point3d), max = default(Point3d);
            note.GetBoundBox(out min, out max);

            // The note is centred on the anchor and lifted by half its height plus the title gap,
            // e.g. box X 0 to 100, top 50, note 40 by 10, CutTitle 2, paper scale 10: position
            // (30, 75).
            var dx = (max.X - min.X)/2;
            var dy = (max.Y - min.Y)/2;
            var x = titlePoint.X - dx;
            var y = titlePoint.Y + dy + scsTraceCut.CutOptions.CutTitle * CadScale(scsTraceCut.AcId.paperId);
            titlePoint = new Point3d(x, y, titlePoint.Z);
            note.Position = titlePoint;
            note.SaveMe();
        }

        private void DrawEmptyImage(ScsTraceCut scsTraceCut)
        {
            // Draws a placeholder picture used when the cut has no trace or canal; no dimensions,
            // title or notes are added.
            scsTraceCut.Clear();

            IDrawContext drawContext = new AcadDrawContext(scsTraceCut, _cwCadFontManager, _cwCadDrawManager);

            _pictureGenerator.GenerateEmpty(drawContext);

            double relativeScale = CadScaleToUnitSize(scsTraceCut.AcId.paperId);
            // Scaled by unit-size scale over cut scale, e.g. 0.1 / 25 = 0.004, and only when both
            // are positive.
            if (relativeScale > 0 && scsTraceCut.Scale > 0)
            {
                scsTraceCut.ScaleView(relativeScale / scsTraceCut.Scale);
            }
        }

        #region Implementation of IScsCutDrawService

        private enum PlainPosType
        {
            Left,
            Right
        }

        public void Generate(ScsTraceCut scsTraceCut)
        {
            // Cuts on a paper other than the current one are left untouched.
            int paperId = _acadDBSetter.GetCurrentPaperId();
            if (scsTraceCut.AcId.paperId != paperId)
                return;

            if (scsTraceCut.Trace == null)
            {
                DrawEmptyImage(scsTraceCut);
                return;
            }

            if (scsTraceCut.Trace.TraceCanal == null)
            {
                DrawEmptyImage(scsTraceCut);
                return;
            }

            // The cast yields null when the canal's Db is not a DbGcMountSystem; DrawNotes then
            // skips notes.
            DbGcMountSystem gcSystem = scsTraceCut.Trace.TraceCanal.Db as DbGcMountSystem;
            IBuildingModelFloorContour floor = scsTraceCut.Trace.GetContour<IBuildingModelFloorContour>();
            double baseLevel = scsTraceCut.Trace.Height;
            // For AbsoluteLevel the floor's absolute height is added to the trace height, e.g. 2.5
            // + 10 = 12.5; without a floor contour 0 is added.
            if (scsTraceCut.BaseLevel == LevelBaseType.AbsoluteLevel)
                baseLevel += floor != null ? floor.FloorAbsolutHeight : 0;

            // ReverseDirection is passed as the mirror flag, which also puts the plains on the
            // left.
            Draw(scsTraceCut, gcSystem, baseLevel, scsTraceCut.ReverseDirection);
        }

        #endregion
    }
}
