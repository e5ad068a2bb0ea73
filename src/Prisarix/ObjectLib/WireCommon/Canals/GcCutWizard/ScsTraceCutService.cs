/*
 * Creates cut notes on cable traces and the cut objects built from them, and keeps both in sync.
 * MakeTraceCutNote places a temporary UGO object to find the trace and the pose the user picked.
 * It then deletes that object and creates a numbered note linked to the trace. ShowWizard repeats
 * a dialog in which the user picks a note and places a cut for it. UpdateCuts relinks every
 * auto-updated cut to the note with the same number and redraws it. _selectedCutNote carries the
 * last wizard selection from one dialog round to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.CAE.Project.DwgDocument;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using static Prisarix.OS;
using Prisarix;
using Point3d = Prisarix.Utils.Point3d.Point3d;
using DialogResult = System.Windows.Forms.DialogResult;
using Orientation = Prisarix.Acad.Orientation;

namespace Prisarix.ObjectLib.WireCommon.Canals.GcCutWizard
{
    [Component]
    public sealed class ScsTraceCutService : CwComponent, IScsTraceCutService
    {
        /// <summary>
        /// UGO data name looked up by MakeTraceCutNote; it is also inserted into the error message
        /// shown when the lookup fails.
        /// </summary>
        private const string
            CutUgoName = "CW_TRACE_CUT_NOTE";

        private readonly ICadDocumentScale _documentScale;
        private readonly IScsCutDrawService _scsCutDrawService;
        private readonly IAcadArxService _acadArxService;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IPropertyGridService _propertyGridService;
        private readonly ICaeErrorMessages _caeErrorMessages;
        private readonly IDialogStack _dialogStack;
        private readonly IGlobVarsService _globVars;
        private readonly IWoUgoManager _woUgoManager;
        private readonly IWoBankCollection _bankCollectionService;
        private readonly IScaledSelectionService _scaledSelection;
        private readonly IAcadWoLinker _linkService;
        private readonly IWoHLGraphIterator _woHLGraphIterator;
        private readonly IAcadHighlightManager _acadHighlightManager;
        private readonly IMessageBox _messageBox;
        private readonly IAcadNetFactory _netFactory;
        private readonly IObjectDefaultDataSetterContainer _defaultDataSetter;

        private readonly IScsTraceCutSettingService
            _traceCutSettingService;

        /// <summary>
        /// Id of the note last selected in the wizard, handed to the next dialog; it holds the
        /// default GlobalId when the form had no selection.
        /// </summary>
        private GlobalId _selectedCutNote;

        public ScsTraceCutService(
            ICadDocumentScale cadDocumentScale,
            IScsCutDrawService scsCutDrawService,
            IAcadArxService acadArxService,
            IWoObjectFactory woObjectFactory,
            IPropertyGridService propertyGridService,
            ICaeErrorMessages caeErrorMessages,
            IDialogStack dialogStack,
            IGlobVarsService globVars,
            IWoUgoManager woUgoManager,
            IScaledSelectionService scaledSelection,
            IWoBankCollection bankCollectionService,
            IAcadWoLinker linkService,
            IWoHLGraphIterator woHLGraphIterator,
            IAcadHighlightManager acadHighlightManager,
            IMessageBox messageBox,
            IAcadNetFactory netFactory,
            IObjectDefaultDataSetterContainer defaultDataSetter,
            IScsTraceCutSettingService traceCutSettingService)
        {
            // Every dependency is checked before any field is assigned, so a missing one throws
            // before the service is half built.
            Guard.ThrowIf.Argument.IsNull(traceCutSettingService, nameof(traceCutSettingService));
            Guard.ThrowIf.Argument.IsNull(defaultDataSetter, nameof(defaultDataSetter));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(cadDocumentScale, nameof(cadDocumentScale));
            Guard.ThrowIf.Argument.IsNull(scsCutDrawService, nameof(scsCutDrawService));
            Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
            Guard.ThrowIf.Argument.IsNull(caeErrorMessages, nameof(caeErrorMessages));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            Guard.ThrowIf.Argument.IsNull(globVars, nameof(globVars));
            Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
            Guard.ThrowIf.Argument.IsNull(scaledSelection, nameof(scaledSelection));
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
            Guard.ThrowIf.Argument.IsNull(linkService, nameof(linkService));
            Guard.ThrowIf.Argument.IsNull(woHLGraphIterator, nameof(woHLGraphIterator));
            Guard.ThrowIf.Argument.IsNull(acadHighlightManager, nameof(acadHighlightManager));
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));

            _documentScale = cadDocumentScale;
            _scsCutDrawService = scsCutDrawService;
            _acadArxService = acadArxService;
            _woObjectFactory = woObjectFactory;
            _propertyGridService = propertyGridService;
            _caeErrorMessages = caeErrorMessages;
            _dialogStack = dialogStack;
            _globVars = globVars;
            _woUgoManager = woUgoManager;
            _scaledSelection = scaledSelection;
            _bankCollectionService = bankCollectionService;
            _linkService = linkService;
            _woHLGraphIterator = woHLGraphIterator;
            _acadHighlightManager = acadHighlightManager;
            _messageBox = messageBox;
            _netFactory = netFactory;
            _defaultDataSetter = defaultDataSetter;
            _traceCutSettingService = traceCutSettingService;
        }

        public override void Activate()
        {
            // These are static fields shared by all notes, and Generate copies the note graphics
            // from them, so Activate must run before any note is generated.
            ScsTraceCutNote.BlockFileName = PathCombiner.Combine(_globVars.UgoRootPath, "note_ugo.dwg");
            ScsTraceCutNote.BlockName = "SECTION_NOTE";

            // The handler reads the event sender as a paper id, so raisers must pass a boxed int.
            UpdateDwgScaleCommand.WoScaleUpdated += OnWoScsaleUpdated;
        }

        public void ShowWizard()
        {
            ShowWizardInner();
        }

        /// <summary>
        /// Each successful cut calls this method again, so the dialog keeps reopening until the
        /// user closes it with a result other than Yes or confirms with no note selected. Every
        /// round adds one call level.
        /// </summary>
        private void ShowWizardInner()
        {
            var net = _netFactory.NewNet();
            net.Load(null);
            ScsTraceCutNote selectedNote;
            var helper = new ScsTraceCutServiceHelper(net);
            using (var form = new ScsCutWizardForm())
            {
                form.SetDataService(helper, _selectedCutNote);
                form.ShowDialogOnOwner(_dialogStack);
                // Saved before the result check, so a cancelled dialog still remembers its
                // selection for the next opening.
                _selectedCutNote = form.SelectedNote?.AcId ?? default(GlobalId);
                if (form.DialogResult != DialogResult.Yes)
                {
                    return;
                }

                // Captured inside the using block because the form is disposed when the block
                // ends.
                selectedNote = form.SelectedNote;
            }

            if (selectedNote == null)
            {
                return;
            }
            MakeTraceCut(selectedNote);
            ShowWizardInner();
        }

        public ScsTraceCut MakeTraceCut(IScsTraceCutNote note)
        {
            // Returns null without prompting when the note or its trace is null.
            return note?.Trace == null ? null : MakeTraceCut((IAcadObject)note.Trace, note);
        }

        /// <summary>
        /// Returns the first cut whose Number equals the note's Number, or null when none matches
        /// or the list is empty.
        /// </summary>
        public static ScsTraceCut IsTraceInstalled(ScsTraceCutNote note
            , List<ScsTraceCut> list)
        {
            return list
                .FirstOrDefault(cut => note.Number == cut.Number);
        }

        public void UpdateCuts(IAcadNet net)
        {
            try
            {
                var helper = new ScsTraceCutServiceHelper(net);

                var cuts = helper.Cuts;

                // Detaches every auto-updated cut first, so such a cut whose note is gone is left
                // with no trace instead of a stale one.
                foreach (var cut in cuts)
                {
                    if (cut.AutoUpdate)
                    {
                        cut.TraceRef.RefObject = null;
                    }
                }

                // A note updates every auto-updated cut with its number, so one note can drive
                // several cuts. If two notes share a number, the later note in CutNotes wins.
                foreach (var note in helper.CutNotes)
                {
                    foreach (var cut in cuts)
                    {
                        if (cut.Number != note.Number
                            || !cut.AutoUpdate)
                        { continue; }
                        cut.TraceRef.RefObject = note.Trace;
                        cut.Scale = note.Scale;
                        cut.NumberPrp = note.Number;
                        cut.ReverseDirection = IsReversed(note);
                        cut.SaveMe();
                    }
                }

                // Drawing runs only after all links are set, so each cut is generated once with
                // its final trace, scale and direction.
                foreach (var cut in cuts)
                {
                    if (cut.AutoUpdate)
                    {
                        _scsCutDrawService.Generate(cut);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed; cuts already changed by earlier passes keep
                // those changes.
                ExceptionLogger.Log(ex);
            }
        }

        public void MakeTraceCutNote()
        {
            // Aborts with a standard error message when the current document check fails.
            if (!_acadArxService.isModalSpaceOfCurrentDoc())
            {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }
            WoUgoData data = default;
            // Loads the UGO definition used to place the temporary object; on failure a localized
            // error naming CutUgoName is shown.
            var errCode = _woUgoManager.GetUgoData(CutUgoName, out data);
            if (errCode != ErrCode.OK)
            {
                _messageBox.Show(string.Format(
                            LocalizationManagerExtension
                                .GetLocalizedString((WireCommonLocalizationDictionary)737)
                            , CutUgoName)
                    , LocalizationManagerExtension
                        .GetLocalizedString((WireCommonLocalizationDictionary)738)
                    , MessageBoxButton.OK
                    , MessageBoxImage.Error);
                return;
            }
            var net = _netFactory.NewNet();

            // A null id ends the command with nothing placed.
            var id = _woObjectFactory.CreateObject(net, data, null, true);
            if (id.IsNull)
            {
                return;
            }
            // These calls run before the new object is opened through a separate net, net2, which
            // is used for everything that follows.
            _linkService.CheckEvents();
            _linkService.CommandEnded();
            var net2 = _netFactory.NewNet();
            if (!(net2.OpenObject(id) is AcadNode acadObject))
            {
                return;
            }

            Point3d insPoint;
            Point3d angle;
            GlobalId treeId;

            // The finally block deletes the temporary object on every path, including the early
            // returns. Position and rotation are therefore read here, before the deletion.
            try
            {
                insPoint = acadObject.AreaPosition;
                angle = acadObject.GetUgoRotation();
                GlobalId tmpId = default;
                // The object's main graph node must yield exactly one object; that object is taken
                // as the trace the note belongs to.
                _woHLGraphIterator.GetMainObjectNode(ref tmpId, id);
                if (tmpId.IsNull)
                {
                    return;
                }
                GlobalId[] objList, nodeList;
                _woHLGraphIterator.GetNodeObjects(out objList, out nodeList, tmpId);
                if (objList.Length != 1)
                {
                    return;
                }
                treeId = objList[0];
            }
            finally
            {
                acadObject.Delete();
                _linkService.CheckEvents();
                _linkService.CommandEnded();
            }
            if (treeId.IsNull)
            {
                return;
            }
            if (!(net2.OpenObject(treeId) is ScsTrace trace))
            {
                return;
            }

            // Only traces whose canal data is a DbGcMountSystem are accepted; any other trace gets
            // a console message and no note.
            if (!(trace.TraceCanal?.Db is DbGcMountSystem))
            {
                _acadHighlightManager.AcadConsolePrint(LocalizationManagerExtension
                    .GetLocalizedString((WireCommonLocalizationDictionary)1532));
                return;
            }

            // The number is taken before the note exists, so the new note does not count as a used
            // number.
            var maxNumber = GetNextNoteNumber(net2);

            var note = _woObjectFactory.CreateComplexElement<ScsTraceCutNote>(net2, insPoint);
            if (note == null)
            {
                return;
            }
            note.NumberPrp = maxNumber;
            note.TraceRef.RefObject = trace;
            Generate(note);
            _defaultDataSetter.SetDefaultDataToObject(note);
            // Turns the note by the angle from the X axis to the temporary object's rotation about
            // Z, matching the orientation the user placed.
            note.Rotate(Point3d.AxeX.AngleTo(angle, Point3d.AxeZ), Point3d.AxeZ);

            // The id array is captured before SaveMe, and the property grid then opens on the new
            // note.
            var ids = new[] { note.AcId };
            note.SaveMe();
            _propertyGridService.ShowPropertyGrid(ids);
        }

        /// <summary>
        /// The note is cleared and moved to the origin so the block geometry is added around its
        /// own origin. A circle of radius 100 is drawn when the block yields no objects. The
        /// position is then restored and the graphics scaled by paper scale divided by CAD unit
        /// size, e.g. 50 / 2 gives a view scale of 25.
        /// </summary>
        private void Generate(ScsTraceCutNote cut)
        {
            cut.Clear();
            var center = cut.ComplexPosition;
            cut.ComplexPosition = new Point3d(0, 0, 0);
            ObjectId[] list;
            _woUgoManager.CopyBlock(out list, ScsTraceCutNote.BlockFileName, ScsTraceCutNote.BlockName);
            if (list.Length == 0)
            {
                cut.AddCircleToComplex(new Point3d(0, 0, 0), 100.0, new Point3d(0, 0, 1));
            }
            else
            {
                foreach (var id in list)
                {
                    cut.AddObjectToComplex(id);
                }
            }

            cut.RegenTextGraphics();
            cut.ComplexPosition = center;
            var docScale = _documentScale.GetCadUnitSize(cut.AcId.paperId);
            // A unit size of zero or less skips scaling, which also avoids dividing by zero.
            if (docScale > 0)
            {
                cut.ScaleView(_documentScale.GetPaperScale(cut.AcId.paperId) / docScale);
            }
        }

        /// <summary>
        /// Returns the smallest positive integer not already used as a note number. For existing
        /// numbers {1, 2, 4} the loop stops at 3, and with no notes it returns 1. Bank objects that
        /// are not notes are ignored.
        /// </summary>
        private int GetNextNoteNumber(IAcadNet net)
        {
            _bankCollectionService.LoadBank();
            GlobalId[] notes;
            _bankCollectionService.GetBankColl(out notes, 2091);
            var list = notes
                .Select(net.OpenObject)
                .OfType<IScsTraceCutNote>()
                .Select(obj => obj.Number)
                .ToList();
            var number = 1;
            for (; list.Contains(number); number++)
            {
            }
            return number;
        }

        /// <summary>
        /// Prompts for the cut position; a cancelled pick or a failed creation returns null. The
        /// cut is created in the trace's own net. It takes number, scale, trace and direction from
        /// the note and the base level from the current settings. It is drawn before it is saved.
        /// </summary>
        private ScsTraceCut MakeTraceCut(IAcadObject trace, IScsTraceCutNote note)
        {
            if (trace == null)
            {
                return null;
            }

            Point3d pt = default;
            if (_scaledSelection.SelectUserPoint(out pt, "\n" + LocalizationManagerExtension
                    .GetLocalizedString((WireCommonLocalizationDictionary)739)) != ErrCode.OK)
            {
                return null;
            }
            var cut = _woObjectFactory.CreateComplexElement<ScsTraceCut>(((INetObject)trace).Net, pt);
            if (cut == null)
            {
                return null;
            }
            cut.NumberPrp = note.Number;
            cut.Scale = note.Scale;
            cut.TraceRef.RefObject = trace;
            cut.ReverseDirection = IsReversed(note);
            cut.BaseLevel = _traceCutSettingService.TraceCutOptions.BaseLevel;
            _scsCutDrawService.Generate(cut);
            cut.SaveMe();
            return cut;
        }

        private void OnWoScsaleUpdated(object sender, EventArgs e)
        {
            // Throws if the sender is not a boxed int. Only notes on that paper have their text
            // regenerated.
            var id = (int)sender;
            GlobalId[] bankColl;
            _bankCollectionService.GetPaperColl(out bankColl, 2091, id);
            var net = _netFactory.NewNet();
            foreach (var objectId in bankColl)
            {
                (net.OpenObject(objectId) as ScsTraceCutNote)?.RegenTextGraphics();
            }
        }

        /// <summary>
        /// Compares the note's direction with the direction of the trace segment nearest the note.
        /// An angle of at most π/2 or at least 3π/2 counts as the same direction, so the note is
        /// reversed when the trace orientation is scsother. For example, angle 0.3 falls in that
        /// range, while angle π falls outside it and gives reversed only when the orientation is
        /// scsnorm. A note whose reference is not a trace is never reversed.
        /// </summary>
        public bool IsReversed(IScsTraceCutNote cutNote)
        {
            if (!(cutNote.TraceRef.RefObject is IAcadTrace scsTrace)) return false;

            var vector = ((IAcadComplex)cutNote).GetDirection();

            var traceDirection = GetSegmentTraceDirection(cutNote, scsTrace);


            var angle = vector.AngleTo(traceDirection);

            var inTriple = angle is >= 4.71238898038469 or <= (Math.PI / 2);
            var result = inTriple
                ? scsTrace.Orientation == Orientation.scsother
                : scsTrace.Orientation == Orientation.scsnorm;
            return result;
        }

        /// <summary>
        /// Finds the trace point nearest the note's center, using the Z axis and a tolerance of
        /// 0.005, and returns the direction of the segment it lies on. Failure throws; inside
        /// UpdateCuts that exception is caught and logged, which stops the remaining updates.
        /// </summary>
        private Point3d GetSegmentTraceDirection(IScsTraceCutNote cutNote, IAcadTrace scsTrace)
        {
            var complexCenter = ((IAcadComplex)cutNote).GetCenter();
            int n = default;
            Point3d point = default;
            if (scsTrace.GetConnClosestPoint(out point, out n, complexCenter, Point3d.AxeZ, 0.005)
                != ErrCode.OK)
            {
                throw new Exception("Could not get closest point in ScsTraceCutService::GetSegmentTraceDirection");
            }

            return scsTrace.GetSegmentDirection(n);
        }
    }
}
