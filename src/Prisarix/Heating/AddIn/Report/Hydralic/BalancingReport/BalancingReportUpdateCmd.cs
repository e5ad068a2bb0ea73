/*
 * For each network, creates a child BalancingReport document under the current document, fills it
 * with one record per regulation fixture sorted by riser, and saves it at the path made for that
 * network. The sorted records are then returned to the base command. NetworkHeader supplies the
 * heading record for a network.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams;
using Prisarix.Heating.AddIn.Localization;

namespace Prisarix.Heating.AddIn.Report.Hydralic.BalancingReport
{
    /// <summary>
    /// Produces one balancing valve settings report per network, with rows sorted by riser.
    /// </summary>
    [Component]
    public sealed class BalancingReportUpdateCmd : HeatingHydralicUpdateCmd<BalancingReport>, IBalancingReportUpdateCmd
    {
        public BalancingReportUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IHydralicVirtualHeatingCalculator virtualHeatingCalculator, IDocReportSettingsService docReportSettings)
            : base(caeApplication, messageBoxOutput, virtualHeatingCalculator, docReportSettings)
        {
        }

        protected override object NetworkHeader(string header)
        {
            // The heading text is carried in the Type field of an otherwise empty record.
            return new BalancingReportRecord() {Type = header};
        }

        protected override IEnumerable<Object> ProcessNetwork(IHeatingCalcNetwork network)
        {
            var docType = CaeApplication.Studio.DocTypes[typeof(BalancingReport)];
            var doc = CreateChild(docType, Document, DocumentObject.ConfigItem);
            if (!(doc.Object is BalancingReport balancingReport))
            {
                // If the created child does not hold a BalancingReport, nothing is built or saved
                // and the network adds no rows.
                return new List<object>();
            }
            // A network that yields no file path produces no rows at all.
            var reportFilePath = CreateNetworkDocumentPath(network);
            if (string.IsNullOrEmpty(reportFilePath))
            {
                return new List<object>();
            }
            var list = new List<BalancingReportRecord>();
            list.AddRange(network.RegulationFixtures.Select(f => new BalancingReportRecord(f)));
            // Insertion sort keeps rows with equal risers in their original order; the compare
            // treats digits as numbers, so riser "2" sorts before "10".
            list.InsertionSort((r1, r2) => StringNumberCompareHelper.Compare(r1.Stand, r2.Stand));

            // The table is built from the sorted list, so the saved rows follow riser order.
            balancingReport.Report = new DocBuilder().BuildDocument(list, GetPattern(), DocumentTypeName);
            balancingReport.OnChange();
            // The document title is the file name without its extension; for example, "Net1.xml"
            // gives "Net1".
            doc.Text = Path.GetFileNameWithoutExtension(reportFilePath);
            doc.SaveAs(reportFilePath);
            // The list returned is the same sorted list that was written to the file.
            return list;
        }
    }
}
