/*
 * Rebuilds report documents of type TReport from calculated heating networks. DoImpl gets networks
 * from the injected calculator and passes them to BuildDocument, which acts only on a root
 * document. BuildDocument closes and removes the root's children, then collects for each network
 * an optional header row followed by the rows from ProcessNetwork. It then builds the report from
 * the pattern and saves it. Subclasses supply the header row and the per-network rows. Document
 * and DocumentObject must be set before a build, and the BuildAllDocuments methods set them for
 * each TReport document in the current project.
 */
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Prisarix.CAE;
using Prisarix.Studio.Solution;
using Prisarix.Heating.Nets.Localization;
using static System.String;

namespace Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams
{
    public abstract class HeatingHydralicUpdateCmd<TReport> : DocReportCommand<TReport>, IHeatingHydralicUpdateCmd
        where TReport : ReportDocument
    {
        /// <summary>
        /// Checked for null in the constructor and used only by GetNetworks.
        /// </summary>
        private readonly IHydralicVirtualHeatingCalculator _virtualHeatingCalculator;

        protected HeatingHydralicUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IHydralicVirtualHeatingCalculator virtualHeatingCalculator, IDocReportSettingsService docReportSettings) 
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            Guard.ThrowIf.Argument.IsNull(virtualHeatingCalculator, nameof(virtualHeatingCalculator));
            _virtualHeatingCalculator = virtualHeatingCalculator;
        }

        /// <summary>Обновление всех отчетов</summary>
        /// <remarks>Используеться в ICustomUpdateForTests.UpdateForTests</remarks>
        public void BuildAllDocuments(IReadOnlyCollection<IHeatingCalcNetwork> calcNetworks)
        {
            // Reassigns this command's Document and DocumentObject for each project document
            // before building it. After the loop they point at the last document processed.
            foreach (var doc in CaeApplication.CurProject.TypedDocuments<TReport>())
            {
                Document = doc.Document;
                DocumentObject = doc;
                BuildDocument(calcNetworks);
            }
        }

        /// <summary>
        /// Creates a fresh TCommand for each document, so no shared command instance is reassigned.
        /// TCommand needs a public parameterless constructor.
        /// </summary>
        public static void BuildAllDocuments<TCommand>(ReadOnlyCollection<IHeatingCalcNetwork> calcNetworks, ICaeApplication caeApplication)
            where TCommand : HeatingHydralicUpdateCmd<TReport>, new()
        {
            foreach (var doc in caeApplication.CurProject.TypedDocuments<TReport>()) 
            {
                var cmd = new TCommand
                {
                    Document = doc.Document,
                    DocumentObject = doc
                };
                cmd.BuildDocument(calcNetworks);
            }
        }

        protected override bool OnlyForRootDocument => true;

        protected void BuildDocument(IEnumerable<IHeatingCalcNetwork> calcNetworks)
        {
            // Documents nested under another document, such as the per-network children a subclass
            // creates, are skipped.
            if (Document.Parent is IDocument)
                return;
            try
            {
                // Old child documents are closed and removed first, so each build recreates them
                // instead of adding to them. This happens before the ReportDocument check below.
                CloseAllDocument(Document);
                Document.Children.Clear();

                var rings = new List<object>();
                foreach (var network in calcNetworks)
                {
                    // A null header adds no row. Otherwise the header comes directly before that
                    // network's rows, so two networks give: header A, rows of A, header B, rows of
                    // B.
                    var name = NetworkHeader(network.Name);
                    if (name != null)
                        rings.Add(name);

                    rings.AddRange(ProcessNetwork(network));
                }

                if (!(Document.Object is ReportDocument report))
                    return;
                report.Report = GetDocBuilder().BuildDocument(rings, GetPattern(), DocumentTypeName);
                report.OnChange();
                SaveDocument();
            }
            catch (FileNotFoundException e)
            {
                // Only missing-file and argument errors are caught and shown in an error message
                // box. Any other exception propagates to the caller.
                MessageBoxOutput.Show(e.Message, PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (ArgumentException e)
            {
                MessageBoxOutput.Show(e.Message, PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        protected abstract object NetworkHeader(string header);

        protected virtual IDocBuilder GetDocBuilder()
        {
            return new DocBuilder();
        }

        protected abstract IEnumerable<object> ProcessNetwork(IHeatingCalcNetwork network);

        protected virtual void SaveDocument()
        {
            Document.SaveAs(Document.Path);
        }
        public override void DoImpl()
        {
            BuildDocument(GetNetworks());
        }

        /// <summary>
        /// Builds a path beside the report for a network's child document. The localized name
        /// pattern is filled with the network name and the report's extension including its dot,
        /// such as ".xml", and the result is joined with the report's directory. If the report path
        /// has no directory part, this returns an empty string, and the caller then skips the
        /// network.
        /// </summary>
        protected string CreateNetworkDocumentPath(IHeatingCalcNetwork network)
        {
            var docDirPath = Path.GetDirectoryName(Document.Path);

            if (string.IsNullOrEmpty(docDirPath))
                return string.Empty;

            var netName = Format(HtAddinLocalizationDictionary.Сеть_0__1.GetLocalizedString(), network.Name, Path.GetExtension(Document.Path));
            
            return PathCombiner.Combine(docDirPath, netName);
        }

        protected virtual IReadOnlyCollection<IHeatingCalcNetwork> GetNetworks() => _virtualHeatingCalculator.CalcNet();
    }
}
