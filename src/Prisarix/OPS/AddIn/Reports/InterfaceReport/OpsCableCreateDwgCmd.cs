using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.Reports;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.AddIn.Reports.InterfaceReport
{
   /// <summary>
   /// Команда генерации документа dwg для интерфейсного кабельного журнала
   /// </summary>
   /// <typeparam name="T">Документ отчёта для интерфейсного кабельного журнала</typeparam>
   [FullLicenseCommandAttribute]
   internal sealed class OpsCableCreateDwgCmd<T> : DocReportCommand<T>, ICommandNoActivateMainForm
      where T : ReportDocument
   {
      private readonly IAcadReportService _acadReportService;

      /// <summary>
      /// Конструктор для инициализации команды генерации документа dwg для интерфейсного кабельного журнала
      /// </summary>
      /// <param name="caeApplication">Приложение CAE</param>
      /// <param name="messageBoxOutput">Диалог</param>
      /// <param name="cadReportService">Сервис построения отчётов на основе моделей</param>
      /// <param name="docReportSettings">Настройки генерации документов</param>
      public OpsCableCreateDwgCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
                                 IAcadReportService cadReportService, IDocReportSettingsService docReportSettings)
         : base(caeApplication, messageBoxOutput, docReportSettings)
      {
         // The service is used on every run of DoImpl, so a missing one is rejected here rather
         // than failing later inside the drawing step.
         Guard.ThrowIf.Argument.IsNull(cadReportService, "cadReportService");

         this._acadReportService = cadReportService;
      }

      /// <inheritdoc />
      public override void DoImpl()
      {
         // Text style and height both come from the same cable-log content style, so the drawn
         // table matches the text settings the CAD service holds for that style.
         CadDwgDataGenerator.GenerateCadDocument(new WsReportTable
                                       {
                                          ContentStyle =
                                             this._acadReportService.GetTextStyle(OpsTextStyles.CABEL_DICT_CONT_STYLE),
                                          ContentHeight =
                                             this._acadReportService.GetTextHeight(OpsTextStyles.CABEL_DICT_CONT_STYLE)
                                       }, this.DocumentObject);
      }
   }
}
