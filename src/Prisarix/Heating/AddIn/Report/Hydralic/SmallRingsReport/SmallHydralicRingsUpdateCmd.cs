/*
 * The concrete command that fills small-rings reports from calculated networks, on top of
 * HeatingHydralicUpdateCmd. For each network it writes the balancing rings to a new child document
 * saved beside the root report. It returns the same rows, so the root report lists every network,
 * each after a header row that holds only the network name.
 */
using Prisarix.CAE.Report._Common;
using Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations;
using Prisarix.Platform.PlatformIfaces;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Prisarix.CAE;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Solution;
using Prisarix.Utils;

namespace Prisarix.Heating.AddIn.Report.Hydralic.SmallRingsReport
{
    /// <summary>Команда обновления гидравлического отчета для кольца отопления, управления с помощью параметров</summary>
    [Component]
    public sealed class SmallHydralicRingsUpdateCmd : HeatingHydralicUpdateCmd<SmallHydralicRingsReport>,
        ISmallHydralicRingsUpdateCmd
    {
        public SmallHydralicRingsUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IHydralicVirtualHeatingCalculator virtualHeatingCalculator, IDocReportSettingsService docReportSettings)
            : base(caeApplication, messageBoxOutput, virtualHeatingCalculator, docReportSettings)
        {
        }

        protected override object NetworkHeader(string header) => new SmallHydralicRingRecord { Name = header };

        /// <summary>
        /// The child document is created under the root before the path check. If the report path
        /// has no directory, the child exists but is neither filled nor saved, and the network adds
        /// no rows to the root.
        /// </summary>
        protected override IEnumerable<object> ProcessNetwork(IHeatingCalcNetwork network)
        {
            var createdDocument = CreateChild(
                CaeApplication.Studio.DocTypes[typeof(SmallHydralicRingsReport)],
                Document,
                DocumentObject.ConfigItem);
            if (!(createdDocument.Object is SmallHydralicRingsReport report))
                return new List<object>();
            var tempFileName = CreateNetworkDocumentPath(network);

            if (string.IsNullOrEmpty(tempFileName))
                return new List<object>();

            var segments = network.BalancingRings;
            var records = new List<object>();
            records.AddRange(segments.Select(ring => new SmallHydralicRingRecord(ring)).ToList());

            report.Report = new DocBuilder().BuildDocument(records, GetPattern(), DocumentTypeName);
            report.OnChange();

            // The child is saved under the network's file name, and its display text is that name
            // without the extension.
            createdDocument.SaveAs(tempFileName);
            createdDocument.Text = Path.GetFileNameWithoutExtension(tempFileName);

            return records;
        }
    }
}
