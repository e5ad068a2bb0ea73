/*
 * Builds the light-calculation output report as a tree of areas with one record per room or
 * calculation zone. The overrides are hooks of the base area-document command. BuildAreaTree makes
 * the full area tree from the net. CreateSettings pairs a document factory, built from the pattern
 * and the root report's document type name, with ancestor-chain naming. FillAreaTree gets the
 * records from the injected builder, hangs each one on its hosting area's node, and returns every
 * record.
 */
using System.Collections.Generic;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.AreaDocuments;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Electrica.Reports.LightReport;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Acad;

namespace Prisarix.Electrica.AddIn.Reports.LightReport
{
    /// <summary>
    /// Команда к отчету "Выходная таблица расчёта освещения".
    /// </summary>
    public sealed class ElLightCalcReportUpdateCommand
        : ReportAreaDocumentCommand<ElLightCalcReport, ElLightReportRecord>
    {
        /// <summary>
        /// Supplies the records that FillAreaTree places in the tree. The constructor rejects null.
        /// </summary>
        private readonly IElLightReportRecordsBuilder _recordsBuilder;

        #region Конструкторы

        public ElLightCalcReportUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
            IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory,
            IElLightReportRecordsBuilder recordsBuilder)
            : base(caeApplication, messageBoxOutput, docReportSettings, netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(recordsBuilder, nameof(recordsBuilder));
            _recordsBuilder = recordsBuilder;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Returns true, so the base command's root-document-only restriction applies to this
        /// report.
        /// </summary>
        protected override bool OnlyForRootDocument => true;

        #endregion

        #region Методы

        protected override ReportAreaTree<ElLightReportRecord> BuildAreaTree(IAcadNet net)
        {
            // Builds the whole area tree from the net. Records are attached afterwards by
            // FillAreaTree.
            return ReportAreaTreeBuilder.BuildFull<ElLightReportRecord>(net, null);
        }

        protected override ReportAreaDocumentSettings<ElLightReportRecord> CreateSettings(ReportDocument rootReport)
        {
            return new ReportAreaDocumentSettings<ElLightReportRecord>(
                new DocBuilderReportFactory<ElLightReportRecord>(GetPattern(), rootReport.DocumentTypeName),
                AncestorChainNaming.Instance,
                scope: ReportAreaDocumentScope.Default);
        }

        protected override IReadOnlyList<ElLightReportRecord> FillAreaTree(
            ReportAreaTree<ElLightReportRecord> areaTree, IAcadNet net,
            ReportAreaDocumentSettings<ElLightReportRecord> settings)
        {
            // Records are built for the modes shown by the current document object.
            var records = _recordsBuilder.BuildRecords(net, DocumentObject.ShownModes);
            foreach (var record in records)
            {
                // A record with no hosting area stays out of the tree but is still in the returned
                // list. The TryAddToNode return value is not used.
                if (record.HostingArea != null)
                {
                    areaTree.TryAddToNode(record.HostingArea, record);
                }
            }

            // Returns a read-only wrapper over the same list, so every built record is included,
            // whether or not it was placed in the tree.
            return records.AsReadOnly();
        }

        #endregion
    }
}
