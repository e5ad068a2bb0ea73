/*
 * Describes the sound notification report: its folder, schema name and config, and how it rebuilds
 * itself. Update passes this instance to ReportUpdater together with
 * OpsSoundNotificationUpdateCmd, which regenerates the content. CreateSchema builds the matching
 * DocSchema from the given assemblies. It registers the sound table and field attributes and uses
 * OpsSoundNotificationTableDocumentItem as the item type.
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

namespace Prisarix.OPS.AddIn.Reports.SoundNotificationReport
{
    public sealed class OpsSoundNotificationReport : ReportDocument, IReportUpdater
    {
        public const string SoundNotificationSchemaName = "SoundNotificationTablePattern";

        /// <summary>
        /// Shared by all instances and also read by OpsSoundNotificationTableDocumentItem to find
        /// templates; nothing here assigns it, so it must be set elsewhere before it is used.
        /// </summary>
        public static string ConfigPath { get; set; }

        #region ReportDocument

        public void Update()
        {
            ReportUpdater.UpdateReport<OpsSoundNotificationReport, OpsSoundNotificationUpdateCmd>(this);
        }

        public override string GetBaseFolder()
        {
            // Null when the studio or its directories are absent; the guard then throws instead of
            // combining a null path.
            string path = CaeAddin.Studio?.Directories?.ProgramInstallation;

            Guard.ThrowIf.Variable.IsNull(path, nameof(path));

            // The result is the installation folder, then Report, then SoundNotificationReport.
            path = PathCombiner.Combine(path, @"Report");
            path = PathCombiner.Combine(path, @"SoundNotificationReport");

            return path;
        }

        public override string GetSchemaName()
        {
            return SoundNotificationSchemaName;
        }

        public override string GetConfigName()
        {
            return ConfigPath;
        }

        #endregion

        public static Studio.DocCore.DocSchema CreateSchema(List<Assembly> assemblies)
        {
            // Uses the same constant that GetSchemaName returns, so the report and its schema
            // share one name.
            var schema = Studio.DocCore.DocSchema.Create(SoundNotificationSchemaName);

            schema.Assemblies.AddRange(assemblies);

            schema.TableAttributes.Add(typeof(OpsSoundNotificationTableAttribute));
            schema.FieldAttributes.Add(typeof(OpsSoundNotificationTableFieldAttribute));
            // Registered alongside the sound-specific field attribute, so fields marked with
            // either attribute count as fields.
            schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));

            schema.DocumentItemType = typeof(OpsSoundNotificationTableDocumentItem);

            // Runs last, after the assemblies, attributes and item type are in place.
            schema.BuildSchema();

            return schema;
        }
    }
}
