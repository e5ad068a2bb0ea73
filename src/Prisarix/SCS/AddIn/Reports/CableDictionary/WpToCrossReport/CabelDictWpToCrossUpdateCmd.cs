/*
 * Regenerates the Wp-to-cross cable dictionary as a single report. A fresh net is loaded, the
 * phone cross Wp list is obtained, and the net is auto-traced once. Each cross is then
 * auto-connected and its profiles are turned into records. Unlike the main-line report, every
 * plint pair is listed, connected or not, and records are neither mirrored nor de-duplicated. The
 * result replaces the current document's report directly, with no child documents and no exception
 * handling here.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.SCS.Reports;
using Prisarix.Studio.Core;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Utils;
using Prisarix.SCS;

namespace Prisarix.SCS.AddIn.Reports.CableDictionary.WpToCrossReport
{
    internal sealed class CabelDictWpToCrossUpdateCmd : DocReportCommand<CabelDictWpToCross>
    {
        private readonly IScsAutoTracer _scsAutoTracer;
        private readonly IScsShellFillerService _scsShellFillerService;
        private readonly ICableDictionaryReportService _cableDictionaryReportService;
        private readonly IAcadNetFactory _netFactory;

        public CabelDictWpToCrossUpdateCmd(
            ICaeApplication caeApplication, 
            IMessageBox messageBoxOutput,
            IScsAutoTracer scsAutoTracer,
            IScsShellFillerService scsShellFillerService,
            ICableDictionaryReportService cableDictionaryReportService,
            IDocReportSettingsService docReportSettings,
            IAcadNetFactory netFactory)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            Guard.ThrowIf.Argument.IsNull(scsAutoTracer, nameof(scsAutoTracer));
            Guard.ThrowIf.Argument.IsNull(scsShellFillerService, nameof(scsShellFillerService));
            Guard.ThrowIf.Argument.IsNull(cableDictionaryReportService, nameof(cableDictionaryReportService));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

            _scsAutoTracer = scsAutoTracer;
            _scsShellFillerService = scsShellFillerService;
            _cableDictionaryReportService = cableDictionaryReportService;
            _netFactory = netFactory;
        }

        /// <summary>
        /// Tracing covers the whole net before any cross is touched, and each cross is
        /// auto-connected right before its pairs are read.
        /// </summary>
        public override void DoImpl()
        {
            List<CabelDictRecord> cableWpToCrossData = new List<CabelDictRecord>();

            var acadNet = _netFactory.NewNet();
            acadNet.Load(false);

            var phCrosses = _cableDictionaryReportService.GetPhoneCrossWpList(acadNet);

            _scsAutoTracer.AutoTrace(acadNet);

            foreach (var currentCrossWp in phCrosses)
            {
                _scsShellFillerService.AutoConnectCrossWp(currentCrossWp);
                ProcessWpToPhoneCrossWp(currentCrossWp, cableWpToCrossData);
            }

            var pattern = GetPattern();
            var builder = new DocBuilder();
            // The previous report is replaced wholesale, and OnChange is raised on the document
            // afterwards.
            base.DocumentObject.Report = builder.BuildDocument(cableWpToCrossData, pattern, base.DocumentTypeName);
            base.DocumentObject.OnChange();
        }

        /// <summary>
        /// Overrides the base flag to true, like the main-line update command.
        /// </summary>
        [UsedImplicitly]
        protected override bool OnlyForRootDocument => true;

        private void ProcessWpToPhoneCrossWp(ScsBaseCross crossWp, ICollection<CabelDictRecord> result)
        {
            foreach (var profile in crossWp.ProfileList)
            {
                ProcessWpToPhoneProfile(crossWp, profile, result);
            }
        }

        private void ProcessWpToPhoneProfile(AcadVerticalTraceObject crossWp, ScsPhoneProfile profile, ICollection<CabelDictRecord> result)
        {
            // Every record of the profile takes Room_From from the cross's room contour, or "-"
            // when there is none.
            var contour = crossWp.GetContour<RoomContour>();

            foreach (ScsPlint plint in profile.PlintList)
            {
                // No IsConnected filter is applied here: every pair of every plint produces a
                // record.
                foreach (ScsPlintPair pair in plint.PlintPairList)
                {
                    // Port_From joins the plint name and the formatted port with "/", for example
                    // plint A1 gives "A1/" followed by whatever DoubleFormatPort returns. Pan_From
                    // is the profile's description, and Port_To takes PortNameTo as it stands.
                    var record = new CabelDictRecord
                    {
                        Pos = string.Empty,
                        Cab_N = pair.UsingCord,
                        Port_From = plint.PlintName + "/" + _cableDictionaryReportService.DoubleFormatPort(pair.PairPort),
                        Pan_From = profile.DescriptionName,
                        Shell_From = crossWp.Label,
                        Room_From = contour != null ? contour.RoomName : "-",
                        Port_To = pair.PortNameTo,
                        Pan_To = pair.PanelTo,
                        Shell_To = pair.ShellTo,
                        Room_To = pair.RoomTo,
                        Cab_Name = pair.UsingCordType
                    };

                    // Cab_N is the cord without any suffix, so a "-" cord blanks the pair, length
                    // and purpose columns.
                    if (record.Cab_N == "-")
                    {
                        record.UPairs = string.Empty;
                        record.Cab_Lenght = string.Empty;
                        record.Pourpose = string.Empty;
                    }
                    else
                    {
                        record.UPairs = pair.UsingPair.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        // Same length rule as the main-line report: 1500 gives "2,0" and 3000
                        // gives "4,0".
                        record.Cab_Lenght = $"{(int)((pair.CabelLength / 1000.0) + 1)},0";
                        // The purpose text comes from the add-in localization dictionary, not from
                        // the core one used by the main-line report.
                        record.Pourpose = ScsAddinLocalizationDictionary.Гориз_.GetLocalizedString();
                    }

                    record.Label = string.Empty;
                    result.Add(record);
                }
            }
        }
    }
}
