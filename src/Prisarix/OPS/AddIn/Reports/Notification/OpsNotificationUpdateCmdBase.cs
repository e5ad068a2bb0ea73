/*
 * Rebuilds a notification report in place. DoImpl skips any document nested under another document
 * and calls CloseAllDocument on the report's document. CreateReport then clears the report's
 * children, loads a new net from the factory, and passes the records a subclass picks from that
 * net, the pattern and the type name to a DocBuilder. File-not-found and argument errors are shown
 * in an error message box.
 */
using System;
using System.Collections;
using System.IO;
using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.SoundService.Notification;
using Prisarix.Platform;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Acad;
using Prisarix.Acad.Net;

namespace Prisarix.OPS.AddIn.Reports.Notification
{
    public abstract class OpsNotificationUpdateCmdBase<TReport> : DocReportCommand<TReport> where TReport : ReportDocument
    {
        private readonly IAcadNetFactory _netFactory;

        /// <summary>
        /// Subclasses choose which records from the freshly loaded net go into the report; the
        /// sequence is handed straight to BuildDocument.
        /// </summary>
        protected abstract IEnumerable GetRecords(IAcadNet net);

        protected OpsNotificationUpdateCmdBase(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings,
            IAcadNetFactory netFactory,
            IOpsNotificationRecordService recordService)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(recordService, nameof(recordService));

            _netFactory = netFactory;
            RecordService = recordService;
        }

        /// <summary>
        /// Exposed so subclasses can query records in GetRecords; never null, since the constructor
        /// rejects null.
        /// </summary>
        protected IOpsNotificationRecordService RecordService { get; }

        public override void DoImpl()
        {
            // Only a top-level report is rebuilt; a nested document returns silently, with no
            // message.
            if (DocumentObject.Document.Parent is IDocument)
            {
                return;
            }

            try
            {
                CloseAllDocument(DocumentObject.Document);

                CreateReport(DocumentObject);
            }
            catch (FileNotFoundException e)
            {
                ShowError(e);
            }
            catch (ArgumentException e)
            {
                ShowError(e);
            }
        }

        private void CreateReport(ReportDocument rootReport)
        {
            // Old child documents are dropped before the new report is built.
            rootReport.Document.Children.Clear();

            // A new net is created and loaded on every rebuild rather than reused between updates.
            var net = _netFactory.NewNet();
            net.Load(null);

            var builder = new DocBuilder(null);

            rootReport.Report = builder.BuildDocument(GetRecords(net), GetPattern(), DocumentTypeName);

            // Reached only if BuildDocument succeeds; if it throws, OnChange is not raised and the
            // children remain cleared.
            rootReport.OnChange();
        }

        private void ShowError(Exception e)
        {
            MessageBoxOutput.Show(e.Message, PlatformLocalizationDictionary.Error, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
