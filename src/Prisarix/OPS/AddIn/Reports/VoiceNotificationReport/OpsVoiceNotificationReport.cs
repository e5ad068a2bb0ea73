/*
 * Describes the voice notification report: its folder, schema name and config, and how it rebuilds
 * itself. Update hands this instance to ReportUpdater with OpsVoiceNotificationUpdateCmd, which
 * regenerates the content. CreateSchema builds the matching DocSchema from the given assemblies.
 * It registers the voice table and field attributes and uses OpsVoiceNotificationTableDocumentItem
 * as the item type.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.SoundService.Notification;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.Acad.Net;
using Prisarix.Data;
using Prisarix.OPS.AddIn.Reports.Notification;
using static Prisarix.OS;

namespace Prisarix.OPS.AddIn.Reports.VoiceNotificationReport
{
    public sealed class OpsVoiceNotificationReport : ReportDocument, IReportUpdater
    {
        public const string VoiceNotificationSchemaName = "VoiceNotificationTablePattern";

        /// <summary>
        /// Static and shared, and read by OpsVoiceNotificationTableDocumentItem to locate
        /// templates; it is not assigned here, so it must be set before GetConfigName or a template
        /// lookup.
        /// </summary>
        public static string ConfigPath { get; set; }

        #region ReportDocument

        public void Update()
        {
            ReportUpdater.UpdateReport<OpsVoiceNotificationReport, OpsVoiceNotificationUpdateCmd>(this);
        }

        public override string GetBaseFolder()
        {
            // Null if the studio or its directories are missing; the guard below then throws
            // rather than building a path from null.
            string path = CaeAddin.Studio?.Directories?.ProgramInstallation;

            Guard.ThrowIf.Variable.IsNull(path, nameof(path));

            // Produces the installation folder, then Report, then VoiceNotificationReport.
            path = PathCombiner.Combine(path, @"Report");
            path = PathCombiner.Combine(path, @"VoiceNotificationReport");

            return path;
        }


        public override string GetSchemaName()
        {
            return VoiceNotificationSchemaName;
        }

        public override string GetConfigName()
        {
            return ConfigPath;
        }

        #endregion

        public static Studio.DocCore.DocSchema CreateSchema(List<Assembly> assemblies)
        {
            // Uses the constant that GetSchemaName also returns, so the report and its schema
            // share one name.
            var schema = Studio.DocCore.DocSchema.Create(VoiceNotificationSchemaName);

            schema.Assemblies.AddRange(assemblies);

            schema.TableAttributes.Add(typeof(OpsVoiceNotificationTableAttribute));
            schema.FieldAttributes.Add(typeof(OpsVoiceNotificationTableFieldAttribute));
            // Registered with the voice-specific field attribute, so fields carrying either
            // attribute count as fields.
            schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));

            schema.DocumentItemType = typeof(OpsVoiceNotificationTableDocumentItem);

            // Called only after the assemblies, attributes and item type have been set.
            schema.BuildSchema();

            return schema;
        }
    }
}
