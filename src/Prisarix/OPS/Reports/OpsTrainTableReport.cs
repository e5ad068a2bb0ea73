/*
 * Defines the train table report: its configuration folder, its schema and how it is refreshed.
 * CreateSchema registers OpsTrainTableAttribute and OpsTrainTableFieldAttribute, which mark
 * OpsTrainTableRecord, and sets OpsTrainTableDocumentItem as the item type. That item reads this
 * class's static ConfigPath to find templates. Update passes this instance to ReportUpdater with
 * the train table update command.
 */
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using System.Collections.Generic;
using System.Reflection;

namespace Prisarix.OPS.Reports
{
    /// <summary>
    /// Таблица шлейфов
    /// </summary>
    public class OpsTrainTableReport : CAE.ReportDocument, IReportUpdater
    {
        /// <summary>
        /// Single source for the schema name, so GetSchemaName always matches CreateSchema.
        /// </summary>
        public const string TrainTableSchemaName = "TrainTablePattern";

        /// <summary>
        /// Static and shared by every instance and by OpsTrainTableDocumentItem; it is null until
        /// assigned.
        /// </summary>
        public static string ConfigPath { get; set; }

        #region ReportDocument

        /// <summary>
        /// Метод получения базового пути конфигурации отчета
        /// 
        /// </summary>
        /// <returns></returns>
        public override string GetBaseFolder()
        {
            // Example: for an installation folder X the result is X, then Report, then
            // TrainTableReport, each joined by PathCombiner.
            string digitalPath = CaeAddin.Studio.Directories.ProgramInstallation;
            digitalPath = OS.PathCombiner.Combine(digitalPath, "Report");
            digitalPath = OS.PathCombiner.Combine(digitalPath, "TrainTableReport");

            return digitalPath;
        }

        public override string GetSchemaName()
        {
            return TrainTableSchemaName;
        }

        public override string GetConfigName()
        {
            return ConfigPath;
        }
        #endregion

        #region Persistents
        public static DocSchema CreateSchema(
            List<Assembly> assemblies)
        {
            DocSchema result = DocSchema.Create(TrainTableSchemaName);
            result.Assemblies.AddRange(assemblies);

            // The table attribute's constructor sets OpsTrainTablePatternTableItem as the pattern
            // table item type.
            result.TableAttributes.Add(typeof(OpsTrainTableAttribute));
            result.FieldAttributes.Add(typeof(OpsTrainTableFieldAttribute));

            result.FieldAttributes.Add(typeof(CAE.Model.BoM.Spec.SpecFieldAttribute));
            result.FieldAttributes.Add(typeof(Prisarix.Data.DataFieldPrimitiveAttribute));
            result.DocumentItemType = typeof(OpsTrainTableDocumentItem);
            // Runs only after every setting above is in place.
            result.BuildSchema();
            return result;
        }
        #endregion

        #region IReportUpdater
        public void Update()
        {
            ReportUpdater.UpdateReport<OpsTrainTableReport,
                OPS.AddIn.Reports.TrainTable.OpsTrainTableUpdateCmd>(this);
        }
        #endregion
    }
}
