/*
 * Defines the guard annunciator table report: its configuration folder, its schema and how it is
 * refreshed. Unlike the cable registers, it carries no DocumentAttribute and is sealed.
 * CreateSchema registers field attribute types from several other tables, so fields tagged with
 * any of them are added to this schema. GuardAnnunciatorPatternDocumentItem is set as the item
 * type, and Update passes this instance to ReportUpdater with the guard annunciator update
 * command.
 */
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.OPS.Reports.GuardAnnuciatorReport;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using System.Collections.Generic;
using System.Reflection;

namespace Prisarix.OPS.Reports
{
    /// <summary>
    /// Хранитель отчета таблицы охранных извещателей.
    /// </summary>
    public sealed class OpsGuardAnnuciatorReport:  CAE.ReportDocument, IReportUpdater
    {
        /// <summary>
        /// Single source for the schema name, so GetSchemaName always matches CreateSchema.
        /// </summary>
        public const string GuardAnnuciatorTableSchemaName = "GuardAnnuciatorTablePattern";

        /// <summary>
        /// Static and shared by all instances; it is null until assigned, and GetConfigName returns
        /// it unchanged.
        /// </summary>
        public static string ConfigPath { get; set; }

        #region ReportDocument

        /// <summary>
        /// Получить папку для конфигурации таблицы.
        /// </summary>
        /// <returns></returns>
        public override string GetBaseFolder()
        {
            // Example: for an installation folder X the result is X, then Report, then
            // GuardAnnunciatorReport, each joined by PathCombiner.
            string digitalPath = CaeAddin.Studio.Directories.ProgramInstallation;
            digitalPath = OS.PathCombiner.Combine(digitalPath, "Report");
            digitalPath = OS.PathCombiner.Combine(digitalPath, "GuardAnnunciatorReport");

            return digitalPath;
        }

        public override string GetSchemaName()
        {
            return GuardAnnuciatorTableSchemaName;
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
            DocSchema result = DocSchema.Create(GuardAnnuciatorTableSchemaName);
            result.Assemblies.AddRange(assemblies);

            result.TableAttributes.Add(typeof(GuardAnnunciatorTableAttribute));
            result.FieldAttributes.Add(typeof(GuardAnnunciatorTableFieldAttribute));
            // Besides its own field attribute type, the schema also accepts the room, train table
            // and extended cable register field attributes.
            result.FieldAttributes.Add(typeof(RoomExplFieldAttribute));
            result.FieldAttributes.Add(typeof(OpsTrainTableFieldAttribute));
            result.FieldAttributes.Add(typeof(OpsExtendedCableDicFieldAttribute));

            result.FieldAttributes.Add(typeof(Prisarix.Data.DataFieldPrimitiveAttribute));
            result.FieldAttributes.Add(typeof(Prisarix.CAE.Model.BoM.Spec.SpecFieldAttribute));
            // Ties the schema to the guard annunciator template item type.
            result.DocumentItemType = typeof(GuardAnnunciatorPatternDocumentItem);
            // Runs only after all assemblies, attributes and the item type are set.
            result.BuildSchema();
            return result;
        }
        #endregion

        #region IReportUpdater
        public void Update()
        {
            // Binds the update to this report type and to its non-generic update command.
            ReportUpdater.UpdateReport<OpsGuardAnnuciatorReport, OPS.AddIn.Reports.GuardAnnunciatorReport.GuardAnnunciatorUpdateCmd>(this);
        }
        #endregion
    }
}
