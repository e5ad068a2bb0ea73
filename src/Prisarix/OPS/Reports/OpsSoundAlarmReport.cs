/*
 * Defines the sound alarm table report: its configuration folder, its schema and how it is
 * refreshed. CreateSchema builds the SoundTablePattern schema from the sound table, room,
 * specification and primitive data attributes and sets OpsSoundTableDocumentItem as the item type.
 * That item reads this class's static ConfigPath to locate templates. Update passes this instance
 * to ReportUpdater with the sound alarm update command.
 */
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using System.Collections.Generic;
using System.Reflection;

namespace Prisarix.OPS.Reports
{
    /// <summary>
    /// Таблица оповещателей.
    /// </summary>
    public class OpsSoundAlarmReport : CAE.ReportDocument, IReportUpdater
    {
        /// <summary>
        /// Single source for the schema name, so GetSchemaName always matches CreateSchema.
        /// </summary>
        public const string SoundTableSchemaName = "SoundTablePattern";

        /// <summary>
        /// Static and shared by every instance and by OpsSoundTableDocumentItem; it is null until
        /// assigned.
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
            // SoundReport, each joined by PathCombiner.
            string digitalPath = CaeAddin.Studio.Directories.ProgramInstallation;
            digitalPath = OS.PathCombiner.Combine(digitalPath, "Report");
            digitalPath = OS.PathCombiner.Combine(digitalPath, "SoundReport");

            return digitalPath;
        }

        public override string GetSchemaName()
        {
            return SoundTableSchemaName;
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
            DocSchema result = DocSchema.Create(SoundTableSchemaName);
            result.Assemblies.AddRange(assemblies);

            result.TableAttributes.Add(typeof(OpsSoundTableAttribute));
            result.FieldAttributes.Add(typeof(OpsSoundTableFieldAttribute));
            // Also accepts room field attributes, so fields tagged with the room attribute are
            // added to this schema.
            result.FieldAttributes.Add(typeof(RoomExplFieldAttribute));
            result.FieldAttributes.Add(typeof(CAE.Model.BoM.Spec.SpecFieldAttribute));
            result.FieldAttributes.Add(typeof(Prisarix.Data.DataFieldPrimitiveAttribute));
            result.DocumentItemType = typeof(OpsSoundTableDocumentItem);
            // Runs only after every setting above is in place.
            result.BuildSchema();
            return result;
        }
        #endregion

        #region IReportUpdater
        public void Update()
        {
            // Binds the update to this report type and to its non-generic update command.
            ReportUpdater.UpdateReport<OpsSoundAlarmReport, OPS.AddIn.Reports.SoundAlarm.OpsSoundAlarmUpdateCmd>(this);
        }
        #endregion
    }
}
