/*
 * Exports the fire schema into a fixed subfolder, "Конфигурации Сириус", inside the current
 * document's directory. The constructor rejects a null exporter and passes the other services to
 * DocReportCommand. DoImpl builds the folder path from Document.Directory, creates the folder when
 * it is missing, and hands the path to the exporter. The command declares itself for root
 * documents only.
 */
using System.IO;

using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.FireSchema.Generator;
using Prisarix.Platform.PlatformIfaces;
using static Prisarix.OS;

namespace Prisarix.OPS.AddIn.Reports.FireZoneReport
{
   /// <summary>
   /// Команда экспорта данных для программы "Конфигурация Сириус"
   /// </summary>
   internal sealed class OpsFireZoneBolidExportCmd : DocReportCommand<OpsFireZoneReport>
   {
      /// <summary>
      /// Конструктор для инициализации команды экспорта данных для программы "Конфигурация Сириус"
      /// </summary>
      /// <param name="fireSchemaToXmlExporter">Экспортёр</param>
      /// <param name="caeApplication">Приложение CAE</param>
      /// <param name="messageBoxOutput">Диалог</param>
      /// <param name="docReportSettings">Настройки докуемнта</param>
      public OpsFireZoneBolidExportCmd(IOpsFireSchemaToXmlExporter fireSchemaToXmlExporter,
                                       ICaeApplication caeApplication, 
                                       IMessageBox messageBoxOutput,
                                       IDocReportSettingsService docReportSettings)
         : base(caeApplication, messageBoxOutput, docReportSettings)
      {
         // A null exporter fails here at construction instead of surfacing later inside DoImpl.
         Guard.ThrowIf.Argument.IsNull(fireSchemaToXmlExporter, "fireSchemaToXmlExporter");

         this._fireSchemaToXmlExporter = fireSchemaToXmlExporter;
      }

      private readonly IOpsFireSchemaToXmlExporter _fireSchemaToXmlExporter;

      /// <inheritdoc />
      protected override bool OnlyForRootDocument => true;

      /// <inheritdoc />
      public override void DoImpl()
      {
         string dir = this.Document.Directory;
         // The folder name is constant, so repeated exports for the same document target the same
         // subfolder.
         string exportDir = PathCombiner.Combine(dir, "Конфигурации Сириус");
         // The folder is created only when absent, so the exporter is always given a folder that
         // already exists.
         if (!Directory.Exists(exportDir))
         {
            Directory.CreateDirectory(exportDir);
         }

         this._fireSchemaToXmlExporter.Export(exportDir);
      }
   }
}
