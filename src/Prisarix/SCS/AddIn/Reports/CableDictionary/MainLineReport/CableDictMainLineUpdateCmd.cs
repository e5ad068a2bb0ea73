/*
 * Rebuilds the main-line cable dictionary. BuildModel loads a fresh net, prepares and auto-traces
 * shells and phone crosses, and collects one record list per shell or cross. Each one-way line is
 * also copied, reversed, into the list of the shell at its far end. FillChildren then replaces the
 * root document's children with one saved child report per list. FillRootItem merges all lists
 * into the root report and drops records whose reversed twin is already present. _docPath must be
 * set in DoImpl before either fill runs, because the child file paths are built from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS.Localization;
using Prisarix.SCS.Reports;
using Prisarix.Studio.Core;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Properties;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils.IO;
using Prisarix.SCS;

namespace Prisarix.SCS.AddIn.Reports.CableDictionary.MainLineReport
{
    internal sealed class CableDictMainLineUpdateCmd : DocReportCommand<CabelDictMainLine>
    {
        private readonly IScsAutoTracer _scsAutoTracer;

        private readonly ICableDictionaryReportService _cableDictionaryReportService;

        private readonly IScsAutoPanelFillerService _panelToPanelFillerService;

        private readonly IAcadNetFactory _netFactory;

        /// <summary>
        /// Path of the root report file, captured in DoImpl; CreateShellReport saves each child in
        /// the same folder with the same extension.
        /// </summary>
        private string _docPath;

        public CableDictMainLineUpdateCmd(
            ICaeApplication caeApplication,
            IMessageBox messageBoxOutput,
            IScsAutoTracer scsAutoTracer,
            ICableDictionaryReportService cableDictionaryReportService,
            IScsAutoPanelFillerService panelFillerService,
            IDocReportSettingsService docReportSettings,
            IAcadNetFactory netFactory)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            Guard.ThrowIf.Argument.IsNull(panelFillerService, nameof(panelFillerService));
            Guard.ThrowIf.Argument.IsNull(cableDictionaryReportService, nameof(cableDictionaryReportService));
            Guard.ThrowIf.Argument.IsNull(scsAutoTracer, nameof(scsAutoTracer));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

            _scsAutoTracer = scsAutoTracer;
            _cableDictionaryReportService = cableDictionaryReportService;
            _panelToPanelFillerService = panelFillerService;
            _netFactory = netFactory;
        }

        /// <summary>
        /// The model is built before the document is touched, so an exception from loading or
        /// tracing leaves the existing report as it was. BuildModel also lies outside the try
        /// block, so its exceptions are not turned into the error box.
        /// </summary>
        public override void DoImpl()
        {
            var globalResult = BuildModel();

            var sectionDoc = DocumentObject;
            Guard.ThrowIf.Variable.IsNull(sectionDoc, "rootDoc");

            _docPath = sectionDoc.Document.Path;
            // The root report is cleared before filling; if a fill step throws one of the caught
            // exceptions, the root keeps no report until a later successful run.
            sectionDoc.Report = null;

            try
            {
                // Children come first; the root item is then built from the same model, after the
                // per-shell child reports are written.
                FillChildren(globalResult, sectionDoc);
                FillRootItem(globalResult, sectionDoc);
            }
            catch (FileNotFoundException ex)
            {
                // Both handled exception types only show their message in an error box. Child
                // files already saved by SaveAs before the failure stay where they were written.
                MessageBoxOutput.Show(
                    ex.Message,
                    PlatformLocalizationDictionary.ОшибкаЗаголовок,
                    MessageBoxButton.Ok,
                    MessageBoxImage.Error);
            }
            catch (ArgumentException ex)
            {
                MessageBoxOutput.Show(
                    ex.Message,
                    PlatformLocalizationDictionary.ОшибкаЗаголовок,
                    MessageBoxButton.Ok,
                    MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Every run regenerates the children rather than appending: the existing child entries are
        /// cleared, then one child is created for each model key, in dictionary order.
        /// </summary>
        private void FillChildren(Dictionary<ScsShell, List<CabelDictRecord>> globalResult, ReportDocument rootDoc)
        {
            // Called before Children.Clear; the ?. passes null on when there is no current
            // document object.
            CloseAllDocument(DocumentObject?.Document);

            rootDoc.Document.Children.Clear();
            foreach (var pair in globalResult)
            {
                CreateShellReport(pair.Key, pair.Value, rootDoc);
            }
        }

        /// <summary>
        /// Creates a child document of the CabelDictMainLine type under the root, fills it with one
        /// owner's records and saves it next to the root file. The file and node are named after
        /// the owner's title as returned by IO.GetValidFileName.
        /// </summary>
        private void CreateShellReport(
            IAcadObject shell,
            ICollection<CabelDictRecord> records,
            ReportDocument rootDoc)
        {
            var docType = CaeApplication.Studio.DocTypes[typeof(CabelDictMainLine)];
            var repair = IO.GetValidFileName(shell.TitleName);
            var docTree = CreateChild(docType, rootDoc.Document, rootDoc.ConfigItem);
            var cabelDictMainLine = docTree.Object as CabelDictMainLine;

            // If the new child's object is not a CabelDictMainLine, this owner is skipped: the
            // created child is neither filled nor saved.
            if (cabelDictMainLine == null)
            {
                return;
            }

            // Example: root path C:\rep\main.rep and a sanitized title Shell 1 give C:\rep\Shell
            // 1.rep.
            var path = Path.GetDirectoryName(_docPath) + @"\" + repair + Path.GetExtension(_docPath);

            var builder = new DocBuilder();
            // Records are copied into a new object list; the pattern and document type name are
            // the ones the base command provides for this report type.
            cabelDictMainLine.Report = builder.BuildDocument(new List<object>(records), GetPattern(), DocumentTypeName);
            cabelDictMainLine.OnChange();

            // The node text is set after saving and uses the same name as the file.
            docTree.SaveAs(path);
            docTree.Text = repair;
        }

        /// <summary>
        /// Flattens every owner's list, in dictionary order, into one list for the root report and
        /// keeps only the first of each reversed pair. BuildModel copies each one-way line,
        /// reversed, into the far shell's list. This pass therefore keeps one row for such a cable,
        /// the one from the owner enumerated first. Two identical records in the same direction are
        /// both kept.
        /// </summary>
        private void FillRootItem(Dictionary<ScsShell, List<CabelDictRecord>> allRecordsByShells, ReportDocument rootDoc)
        {
            var resultRecords = new List<CabelDictRecord>();
            foreach (var item in allRecordsByShells)
            {
                Guard.ThrowIf.Variable.IsNull(item, "allRecord");

                foreach (var cableDictRecord in item.Value)
                {
                    Guard.ThrowIf.Variable.IsNull(cableDictRecord, nameof(cableDictRecord));

                    AddRowIfNoExist(resultRecords, cableDictRecord);
                }
            }

            var builder = new DocBuilder();
            rootDoc.Report = builder.BuildDocument(new List<object>(resultRecords), GetPattern(), DocumentTypeName);
            rootDoc.OnChange();
        }

        /// <summary>
        /// Linear scan: each existing row is compared with newRecord with From and To swapped for
        /// room, shell, panel and port. Only a match on all eight fields counts as present.
        /// Example: a row Room A→B, Shell S1→S2, Pan P1→P4, Port 3→7 blocks a new record B→A,
        /// S2→S1, P4→P1, 7→3. The comparison is ordinal string equality, so any difference in case
        /// or spacing counts as a different row. The scan continues after a match, so each call
        /// costs the full list length.
        /// </summary>
        private void AddRowIfNoExist(ICollection<CabelDictRecord> records, CabelDictRecord newRecord)
        {
            var sameRowExist = false;

            foreach (var row in records)
            {
                if (row.Room_From != newRecord.Room_To)
                {
                    continue;
                }

                if (row.Room_To != newRecord.Room_From)
                {
                    continue;
                }

                if (row.Shell_From != newRecord.Shell_To)
                {
                    continue;
                }

                if (row.Shell_To != newRecord.Shell_From)
                {
                    continue;
                }

                if (row.Pan_From != newRecord.Pan_To)
                {
                    continue;
                }

                if (row.Pan_To != newRecord.Pan_From)
                {
                    continue;
                }

                if (row.Port_From != newRecord.Port_To)
                {
                    continue;
                }

                if (row.Port_To != newRecord.Port_From)
                {
                    continue;
                }

                sameRowExist = true;
            }

            if (!sameRowExist)
            {
                records.Add(newRecord);
            }
        }

        /// <summary>
        /// The steps run in this order: a fresh net is loaded, the report service picks out shells
        /// and phone crosses, and the whole net is auto-traced. Only after that is any panel or
        /// profile read.
        /// </summary>
        private Dictionary<ScsShell, List<CabelDictRecord>> BuildModel()
        {
            var globalResult = new Dictionary<ScsShell, List<CabelDictRecord>>();
            var acadNet = _netFactory.NewNet();
            acadNet.Load(false);
            List<ScsPhoneCross> phCrosses;
            List<ScsShellDistr> shells;
            _cableDictionaryReportService.PrepareShells(acadNet, out phCrosses, out shells);
            // Both out lists must be non-null after PrepareShells; a null one throws here, outside
            // DoImpl's try block.
            Guard.ThrowIf.Variable.IsNull(shells, nameof(shells));
            Guard.ThrowIf.Variable.IsNull(phCrosses, nameof(phCrosses));
            _scsAutoTracer.AutoTrace(acadNet);
            foreach (var shell in shells)
            {
                Guard.ThrowIf.Variable.IsNull(shell, nameof(shell));

                var records = new List<CabelDictRecord>();
                ProcessShellPanelToPanel(shell, records);
                // A shell listed twice makes Dictionary.Add throw an ArgumentException.
                globalResult.Add(shell, records);
            }

            foreach (var cross in phCrosses)
            {
                Guard.ThrowIf.Variable.IsNull(cross, nameof(cross));

                var records = new List<CabelDictRecord>();
                ProcessPanelToPhoneCross(cross, records);
                // Crosses go into the same dictionary as shells, so each cross also gets its own
                // child report and can be found as a far end by GetShellRecords.
                globalResult.Add(cross, records);
            }

            // Mirrors one-way lines. A record is copied when its shell ids differ and it is not
            // marked two-sided. The copy has every From/To pair swapped and goes to the list whose
            // key's AcId equals ShellToId. Example: a record on S1 from port 3 of panel P1 to port
            // 7 of panel P4 on S2 adds, to S2's list, a record from P4 port 7 to P1 port 3. The
            // copy leaves ShellFromId, ShellToId and IsTwoSideDirection unset.
            foreach (var item in globalResult)
            {
                foreach (var row in item.Value)
                {
                    if (row.ShellFromId == row.ShellToId)
                    {
                        continue;
                    }

                    if (row.IsTwoSideDirection)
                    {
                        continue;
                    }

                    var rows = GetShellRecords(globalResult, row.ShellToId);
                    // When no owner has that id, the line appears only in its own owner's list.
                    if (rows != null)
                    {
                        var record = new CabelDictRecord()
                        {
                            Pos = row.Pos,
                            Cab_N = row.Cab_N,
                            Port_From = row.Port_To,
                            Pan_From = row.Pan_To,
                            Shell_From = row.Shell_To,
                            Room_From = row.Room_To,
                            Port_To = row.Port_From,
                            Pan_To = row.Pan_From,
                            Shell_To = row.Shell_From,
                            Room_To = row.Room_From,
                            Cab_Name = row.Cab_Name,
                            UPairs = row.UPairs,
                            Cab_Lenght = row.Cab_Lenght,
                            Pourpose = row.Pourpose,
                            Label = row.Label
                        };
                        rows.Add(record);
                    }
                }
            }

            return globalResult;
        }

        /// <summary>
        /// Searches by AcId across all keys, because the dictionary is keyed by shell object and
        /// not by id. It returns the first matching list, or null when none matches.
        /// </summary>
        private List<CabelDictRecord> GetShellRecords(Dictionary<ScsShell, List<CabelDictRecord>> globalResult, GlobalId shellId)
        {
            return globalResult.Where(pair => pair.Key.AcId == shellId).Select(pair => pair.Value).FirstOrDefault();
        }

        /// <summary>
        /// Only panels that are ScsSwitchPanel contribute records; other panel kinds in PanelList
        /// are ignored.
        /// </summary>
        private void ProcessShellPanelToPanel(ScsShellDistr shell, ICollection<CabelDictRecord> result)
        {
            foreach (var panel in shell.PanelList)
            {
                var switchPanel = panel as ScsSwitchPanel;
                if (switchPanel != null)
                {
                    ProcessShellPanelToPanel(shell, switchPanel, result);
                }
            }
        }

        private void ProcessShellPanelToPanel(ScsShellDistr shell, ScsSwitchPanel switchPanel, ICollection<CabelDictRecord> result)
        {
            // FillShell runs for each switch panel before PanelToPanelLines is read; if the list
            // is still null afterwards, the panel adds nothing.
            _panelToPanelFillerService.FillShell(shell, switchPanel);
            if (switchPanel.PanelToPanelLines == null)
            {
                return;
            }

            foreach (var line in switchPanel.PanelToPanelLines)
            {
                // Lines with no target shell title produce no record.
                if (string.IsNullOrEmpty(line.Shell_To))
                {
                    continue;
                }

                // Panel-to-panel records are always marked one-directional, so BuildModel
                // considers each of them for mirroring.
                var record = new CabelDictRecord()
                {
                    Pos = line.Pos,
                    Cab_N = line.Cab_N,
                    Port_From = line.Port_From,
                    Pan_From = line.Pan_From,
                    Shell_From = line.Shell_From,
                    ShellFromId = line.ShellFromId,
                    Room_From = line.Room_From,
                    Port_To = line.Port_To,
                    Pan_To = line.Pan_To,
                    Shell_To = line.Shell_To,
                    ShellToId= line.ShellToId,
                    Room_To = line.Room_To,
                    Cab_Name = line.Cab_Name,
                    UPairs = line.UPairs,
                    Cab_Lenght = line.Cab_Lenght,
                    Pourpose = line.Pourpose,
                    Label = line.Label,
                    IsTwoSideDirection = false
                };

                result.Add(record);
            }
        }

        private void ProcessPanelToPhoneCross(ScsBaseCross cross, List<CabelDictRecord> result)
        {
            foreach (var profile in cross.ProfileList)
            {
                ProcessPanelToPhoneProfile(cross, profile, result);
            }
        }

        private void ProcessPanelToPhoneProfile(AcadVerticalTraceObject cross, ScsPhoneProfile profile, List<CabelDictRecord> result)
        {
            // The cross's room contour, when present, gives Room_From for every record of this
            // profile; without one, "-" is used.
            var contour = cross.GetContour<RoomContour>();

            var resultRecord = new List<CabelDictRecord>();

            for (var plintIndex = 0; plintIndex < profile.PlintList.Count; plintIndex++)
            {
                ScsPlint plint = profile.PlintList[plintIndex];
                foreach (ScsPlintPair pair in plint.PlintPairList)
                {
                    // Unconnected pairs are left out of the main-line report.
                    if (!pair.IsConnected)
                    {
                        continue;
                    }

                    // Cab_N gets a plint suffix only when the profile has several plints: cord K12
                    // on the second of three plints becomes K12.2, and on a single plint it stays
                    // K12. A pair with no target shell id is marked two-sided, so BuildModel does
                    // not mirror it.
                    var record = new CabelDictRecord
                    {
                        Pos = string.Empty,
                        Cab_N = pair.UsingCord + (profile.PlintList.Count > 1 ? $".{plintIndex + 1}" : string.Empty),
                        Port_From = _cableDictionaryReportService.DoubleFormatPort(pair.PairPort),
                        Pan_From = plint.PlintName,
                        Shell_From = cross.Label,
                        IsTwoSideDirection = pair.ShellToId.IsNull,
                        ShellToId = pair.ShellToId,
                        Room_From = contour != null ? contour.RoomName : "-",
                        Port_To = _cableDictionaryReportService.DoubleFormatPort(pair.PortTo),
                        Pan_To = pair.PanelTo,
                        Shell_To = pair.ShellTo,
                        Room_To = pair.RoomTo,
                        Cab_Name = pair.UsingCordType
                    };

                    if (record.Cab_N == "-")
                    {
                        record.UPairs = string.Empty;
                        record.Cab_Lenght = string.Empty;
                        record.Pourpose = string.Empty;
                    }
                    else
                    {
                        // The pair count is formatted with the invariant culture, so the text does
                        // not depend on the user's locale.
                        record.UPairs = pair.UsingPair.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        // The length is divided by 1000, has 1 added and is truncated, then ",0"
                        // is appended literally: 2300 gives "3,0" and 2000 gives "3,0".
                        record.Cab_Lenght = $"{(int)((pair.CabelLength / 1000.0) + 1)},0";
                        record.Pourpose = ScsCoreLocalizationDictionary.Гориз_.GetLocalizedString();
                    }

                    record.Label = string.Empty;
                    resultRecord.Add(record);
                }
            }

            result.AddRange(resultRecord);
        }

        /// <summary>
        /// Overrides the base flag to true; DoImpl treats DocumentObject as the root report whose
        /// children it replaces.
        /// </summary>
        [UsedImplicitly]
        protected override bool OnlyForRootDocument => true;
    }
}
