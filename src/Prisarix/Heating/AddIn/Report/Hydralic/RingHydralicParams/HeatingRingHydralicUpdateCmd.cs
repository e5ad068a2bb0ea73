/*
 * Produces hydraulic reports for the circulating rings of heating networks. For one network,
 * ProcessNetwork creates a child report document. It passes each balancing ring to ProcessRing,
 * which builds records for the ring, saves a per-ring report under the network report and returns
 * those records. The network report gathers a name row plus records for each ring. It is rendered
 * from the pattern and saved, and the same list is returned. NetworkHeader supplies the section
 * row that heads a network.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.CAE;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations;
using Prisarix.CAE.Report._Common;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Studio.Solution;
using Prisarix.Utils;

namespace Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams
{
    [Component]
    public sealed class HeatingRingHydralicUpdateCmd : HeatingHydralicUpdateCmd<HeatingRingHydralicReport>, IHeatingRingHydralicUpdateCmd
    {
        public HeatingRingHydralicUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IHydralicVirtualHeatingCalculator virtualHeatingCalculator, IDocReportSettingsService docReportSettings)
            : base(caeApplication, messageBoxOutput, virtualHeatingCalculator, docReportSettings)
        {
        }

        protected override object NetworkHeader(string header)
        {
            return new HeatingRingHydralicRecord() {Section = header};
        }

        protected override IEnumerable<Object> ProcessNetwork(IHeatingCalcNetwork network)
        {
            var docType = CaeApplication.Studio.DocTypes[typeof(HeatingRingHydralicReport)];
            var doc = CreateChild(docType, Document, DocumentObject.ConfigItem);

            // When the created child is not a HeatingRingHydralicReport, an empty record list is
            // returned.
            if (!(doc.Object is HeatingRingHydralicReport heatingRingHydralicReport))
            {
                return new List<object>();
            }
            
            // The network folder and file name come from localized format strings. They are filled
            // with the document's directory, the network name and the document's extension, and
            // the file name without its extension becomes the tree text.
            string firstFolder = string.Format(HtAddinLocalizationDictionary._0__Сеть_1_.GetLocalizedString(), Path.GetDirectoryName(Document.Path), network.Name);
            string directory = string.Format(HtAddinLocalizationDictionary.Сеть_0__1.GetLocalizedString(), network.Name, Path.GetExtension(Document.Path));
            string networkReportDirectory = PathCombiner.Combine(firstFolder, directory);
            doc.Text = Path.GetFileNameWithoutExtension(networkReportDirectory);
            var list = new List<object>();
            foreach (var ring in network.BalancingRings)
            {
                var trace = ProcessRing(ring, doc, firstFolder);
                // Each ring adds a section row with its name, followed by its records. A ring with
                // an empty name adds only the section row and gets no document of its own.
                list.Add(new HeatingRingHydralicRecord() {Section = ring.Name});
                list.AddRange(trace);
            }

            heatingRingHydralicReport.Report = new DocBuilder().BuildDocument(list, GetPattern(), DocumentTypeName);
            heatingRingHydralicReport.OnChange();
            doc.SaveAs(networkReportDirectory);
            return list;
        }

        private IEnumerable<HeatingRingHydralicRecord> ProcessRing(IHeatingCirculatingRing ring, IDocument networkReport,
            string networkDirectory)
        {
            if (string.IsNullOrEmpty(ring?.Name))
            {
                return new List<HeatingRingHydralicRecord>();
            }

            // There is one record per segment, then one summary record built from the ring itself,
            // so a ring with 5 segments yields 6 records.
            var trace = ring.Segments.Select(trace => new HeatingRingHydralicRecord(trace)).ToList();
            trace.Add(new HeatingRingHydralicRecord(ring));
            
            var docType = CaeApplication.Studio.DocTypes[typeof(HeatingRingHydralicReport)];
            var doc = CreateChild(docType, networkReport, DocumentObject.ConfigItem);

            if (!(doc.Object is HeatingRingHydralicReport heatingRingHydralicReport))
            {
                return trace;
            }

            // The ring name takes the root document's extension: ring "R1" with ".xml" gives
            // R1.xml inside the network folder.
            var changeExtension = Path.ChangeExtension(ring.Name, Path.GetExtension(Document.Path));
            Guard.ThrowIf.Variable.IsNull(changeExtension, nameof(changeExtension));
            var reportFilePath = PathCombiner.Combine(networkDirectory, changeExtension);
            heatingRingHydralicReport.Report = new DocBuilder().BuildDocument(trace, GetPattern(), DocumentTypeName);
            heatingRingHydralicReport.OnChange();
            doc.SaveAs(reportFilePath);
            doc.Text = Path.GetFileNameWithoutExtension(reportFilePath);
            return trace;
        }
    }
}
