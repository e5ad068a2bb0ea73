/*
 * Regenerates a cable log of type TCableDicReport. DoImpl closes and removes the document's
 * existing children, then asks IOpsCableReportService for records grouped by bus device, using the
 * link type that matches TCableDicReport. It creates one saved child document for each device that
 * has records. The records of all devices, joined in dictionary order, then fill the parent's own
 * report using the same pattern.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Reports;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils.IO;

namespace Prisarix.OPS.AddIn.Reports.InterfaceReport
{
   /// <summary>
   /// Команда апдейта документов прокладочных кабельных журналов
   /// </summary>
   /// <typeparam name="TCableDicReport">Документ отчёта для прокладочного кабельного журнала</typeparam>
   internal sealed class OpsCableDicUpdateCmd<TCableDicReport> : DocReportCommand<TCableDicReport>
      where TCableDicReport : ReportDocument
   {
      private readonly IOpsCableReportService _opsCableReportService;

      /// <summary>
      /// Конструктор для инициализации команды апдейта документов прокладочных кабельных журналов
      /// </summary>
      /// <param name="caeApplication">Приложение САЕ</param>
      /// <param name="messageBoxOutput">Диалог</param>
      /// <param name="opsCableReport">Сервис по построеню объектов <see cref="OpsCableRecordRec"/></param>
      /// <param name="docReportSettings">Настройки генерации документов</param>
      public OpsCableDicUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
                                 IOpsCableReportService opsCableReport, IDocReportSettingsService docReportSettings)
         : base(caeApplication, messageBoxOutput, docReportSettings)
      {
         Guard.ThrowIf.Argument.IsNull(opsCableReport, "opsCableReport");

         this._opsCableReportService = opsCableReport;
      }

      /// <inheritdoc />
      protected override bool OnlyForRootDocument => true;

      /// <inheritdoc />
      public override void DoImpl()
      {
         // Clearing first means that after a run the children are exactly the ones created below.
         CloseAllDocument(this.DocumentObject.Document);
         this.DocumentObject.Document.Children.Clear();

         // Any TCableDicReport other than the supply or interface report yields NoLink, which is
         // passed to the service as is.
         OpsLinkTypeEnum linkType = this.GetLinkTypeByDocumentType();
         Dictionary<IBusDevice, List<OpsCableRecordRec>> records =
            this._opsCableReportService.BuildCableReport(linkType);

         List<OpsCableRecordRec> list = new List<OpsCableRecordRec>();
         foreach (KeyValuePair<IBusDevice, List<OpsCableRecordRec>> pair in records)
         {
            // CreateChild skips devices with no records; the records of every device still go into
            // list for the parent report.
            this.CreateChild(pair.Key, pair.Value);
            list.AddRange(pair.Value);
         }

         string pattern = this.GetPattern();
         DocBuilder builder = new DocBuilder();
         this.DocumentObject.Report = builder.BuildDocument(list, pattern, this.DocumentTypeName);
         this.DocumentObject.OnChange();
      }

      #region Methods

      private void
         CreateChild(IAcadObject device, IList records)
      {
         // Returns before any document is created, so a device with no records leaves no child or
         // file.
         if (records.Count == 0)
         {
            return;
         }

         IItemTypes<IDocumentType> docTypes = this.CaeApplication.Studio.DocTypes;
         IDocumentType cableDicDocType = docTypes[typeof(TCableDicReport)];
         string newFileName = IO.GetValidFileName(device.TitleName);
         IDocument createdDocument = this.CreateChild(cableDicDocType, this.Document, this.DocumentObject.ConfigItem);

         TCableDicReport doc = createdDocument.Object as TCableDicReport;
         // If the created object is not a TCableDicReport, the child remains under this document
         // but gets no report, no save and no new text.
         if (doc == null)
         {
            return;
         }

         // The child file goes into the parent's folder with the parent's extension: a parent at
         // dir\log.ext and a valid name Panel1 give dir\Panel1.ext.
         string fNameWithExt = Path.GetDirectoryName(this.DocumentObject.Document.Path) + @"\" + newFileName +
                               Path.GetExtension(this.DocumentObject.Document.Path);
         // The child uses the same pattern and document type name as the parent, so its table is
         // built the same way.
         string pattern = this.GetPattern();
         DocBuilder builder = new DocBuilder();
         doc.Report = builder.BuildDocument(records, pattern, this.DocumentTypeName);
         doc.OnChange();

         // The save happens after the report is set, and the tree text is then set to the name
         // without its extension.
         createdDocument.SaveAs(fNameWithExt);
         createdDocument.Text = newFileName;
      }

      private OpsLinkTypeEnum GetLinkTypeByDocumentType()
      {
         Type documentType = typeof(TCableDicReport);
         // The test is an exact type match, so a subclass of either report type falls through to
         // NoLink.
         if (documentType == typeof(OpsCableDicSupplyReport))
         {
            return OpsLinkTypeEnum.SupplyLink;
         }

         if (documentType == typeof(OpsCableDicInterfaceReport))
         {
            return OpsLinkTypeEnum.InterfaceLink;
         }
         return OpsLinkTypeEnum.NoLink;
      }

      #endregion
   }
}
