using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.Reports;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;

namespace Prisarix.OPS.AddIn.Reports.GuardAnnunciatorReport
{
   /// <summary>
   /// Команда генерации dwg-документа таблицы охранных оповещателей
   /// </summary>
   [FullLicenseCommandAttribute]
   internal sealed class GuardAnnunciatorDwglCmd : DocReportCommand<OpsGuardAnnuciatorReport>, ICommandNoActivateMainForm
   {
      /// <summary>
      /// Конструктор для инициализации команды генерации dwg-документа таблицы охранных оповещателей
      /// </summary>
      /// <param name="caeApplication">Приложение CAE</param>
      /// <param name="messageBoxOutput">Диалог</param>
      /// <param name="docReportSettings">Настойки документа</param>
      public GuardAnnunciatorDwglCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
                                    IDocReportSettingsService docReportSettings)
         : base(caeApplication, messageBoxOutput, docReportSettings)
      {
      }

      /// <inheritdoc />
      public override void DoImpl() => CadDwgDataGenerator.GenerateCadDocument(new WsReportTable(), this.DocumentObject);
   }
}
