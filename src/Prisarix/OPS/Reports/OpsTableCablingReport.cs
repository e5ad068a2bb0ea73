/*
 * Defines the cable table report: its configuration folder, its schema and how it is refreshed.
 * CreateSchema registers the cable table attribute, whose constructor selects
 * OpsTableCablingPatternTableItem. It also accepts the largest set of extra field attribute types
 * among these reports. Update passes this instance to ReportUpdater with the cable table update
 * command.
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
    /// Таблица кабелей
    /// </summary>
    public class OpsTableCablingReport : CAE.ReportDocument, IReportUpdater
    {
        /// <summary>
        /// Single source for the schema name, so GetSchemaName always matches CreateSchema.
        /// </summary>
        public const string TableCablingSchemaName = "TableCablingPattern";

        /// <summary>
        /// Static and shared by all instances; it is null until assigned, and GetConfigName returns
        /// it unchanged.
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
            //кабельный журнал
            string digitalPath = CaeAddin.Studio.Directories.ProgramInstallation;
            // Example: for an installation folder X the result is X, then Report, then
            // TableCabling, each joined by PathCombiner.
            digitalPath = OS.PathCombiner.Combine(digitalPath, "Report");
            digitalPath = OS.PathCombiner.Combine(digitalPath, "TableCabling");

            return digitalPath;
        }

        public override string GetSchemaName()
        {
            return TableCablingSchemaName;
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
            DocSchema result = DocSchema.Create(TableCablingSchemaName);
            result.Assemblies.AddRange(assemblies);

            // The table attribute's constructor sets OpsTableCablingPatternTableItem as the
            // pattern table item type.
            result.TableAttributes.Add(typeof(OpsTableCablingTableAttribute));
            result.FieldAttributes.Add(typeof(OpsTableCablingFieldAttribute));

            // Besides the specification and primitive data field attributes, this schema also
            // registers the markable and note field attributes.
            result.FieldAttributes.Add(typeof(CAE.Model.BoM.Spec.SpecFieldAttribute));
            result.FieldAttributes.Add(typeof(Prisarix.Data.DataFieldPrimitiveAttribute));
            result.FieldAttributes.Add(typeof(CAE.Model.Markable.MarkableAttribute));
            result.FieldAttributes.Add(typeof(Studio.DocCore.NoteFieldAttribute));
            result.DocumentItemType = typeof(OpsTableCablingDocumentItem);
            // Runs only after every setting above is in place.
            result.BuildSchema();
            return result;
        }
        #endregion

        #region IReportUpdater
        public void Update()
        {
            // Binds the update to this report type and to its non-generic update command.
            ReportUpdater.UpdateReport<OpsTableCablingReport, OPS.AddIn.Reports.CablingTable.OpsTableCablingUpdateCmd>(this);
        }
        #endregion
    }
}
