/*
 * Regenerates the short-circuit report. It builds the resistance paths and discards the report's
 * existing child documents. For each resistance item it creates and saves a child report named
 * after the shell marking. It also gathers every item's records into the root report, followed by
 * the footer row.
 */
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Electrica.Module.ResistancePaths;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;
using Prisarix.Utils.IO;

namespace Prisarix.Electrica.AddIn.Reports.ShortCircuitCurrentReport
{
	public sealed class ElShortCircuitCurrentUpdateCmd : DocReportCommand<ElShortCircuitCurrentReport>
	{
		private readonly IElShortCircuitCurrentRecordsBuilder _recordsBuilder;
		private readonly IElResistancePathsService _resistancePathsService;

		public ElShortCircuitCurrentUpdateCmd([NotNull] ICaeApplication caeApplication, [NotNull] IMessageBox messageBoxOutput, [NotNull] IDocReportSettingsService docReportSettings, [NotNull] IElShortCircuitCurrentRecordsBuilder recordsBuilder, [NotNull] IElResistancePathsService resistancePathsService)
			: base(caeApplication, messageBoxOutput, docReportSettings)
		{
			Guard.ThrowIf.Argument.IsNull(recordsBuilder, nameof(recordsBuilder));
			Guard.ThrowIf.Argument.IsNull(resistancePathsService, nameof(resistancePathsService));

			_recordsBuilder = recordsBuilder;
			_resistancePathsService = resistancePathsService;
		}

		/// <summary>
		/// Limited to the root document, since the command rebuilds its children.
		/// </summary>
		protected override bool OnlyForRootDocument => true;

		public override void DoImpl()
		{
			var pattern = GetPattern();
			var type = CaeApplication.Studio.DocTypes[typeof(ElShortCircuitCurrentReport)];

			// calcMode comes back with the paths and is passed to the builder for every item.
			var resistanceItems = _resistancePathsService.BuildResistancePaths(out var calcMode);

			// The children are closed before the list is cleared.
			CloseAllDocument(DocumentObject.Document);

			DocumentObject.Document.Children.Clear();

			var filename = DocumentObject.Document.Path;

			var allRecords = new List<ElShortCircuitCurrentRecord>();
			foreach (var fiderItem in resistanceItems)
			{
				var newItem = DocumentObject.CreateChild(type, DocumentObject.Document, DocumentObject.ConfigItem);
				var report = newItem.Object as ElShortCircuitCurrentReport;
				Guard.ThrowIf.Variable.IsNull(report, nameof(report));
				newItem.Text = fiderItem.Shell.Marking;

				var records = _recordsBuilder.BuildRecords(fiderItem, calcMode);

				allRecords.AddRange(records);

				report.Report = new DocBuilder().BuildDocument(records, pattern, DocumentTypeName);
				// Each child is saved in the root file's folder, with the root's extension and a
				// file name made valid from the shell marking.
				newItem.SaveAs(Path.GetDirectoryName(filename) + @"\" + Prisarix.Utils.IO.IO.GetValidFileName(fiderItem.Shell.Marking) + Path.GetExtension(filename));
			}

			// The footer goes only into the combined list, not into child reports;
			// ElShortCircuitDocRowsFilter drops it and every row after it.
			allRecords.Add(new ElShortCircuitCurrentRecord(){Name = ElShortCircuitCurrentRecordsBuilder.Footer});

			DocumentObject.Report = new DocBuilder().BuildDocument(allRecords, pattern, DocumentTypeName);

			// OnChange is raised once, after the root report has been replaced.
			DocumentObject.OnChange();
		}
	}
}
