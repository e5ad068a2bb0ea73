/*
 * Defines the box connection report document. Its templates sit under the installation's
 * Report/BoxConnection folder, its schema name is a fixed constant, and its config name comes from
 * a static path shared across the process. CreateSchema registers assemblies, attributes and the
 * item type, then builds the schema. Update passes this instance to ReportUpdater with the box
 * connection update command.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using static Prisarix.OS;
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.Reports
{
    /// <summary>
    /// Box connection report; same layout as the address table report, with its own folder, schema
    /// name and static config path.
    /// </summary>
    public sealed class OpsBoxConnectionReport : ReportDocument, IReportUpdater
    {
        public const string BoxConnectionReportPattern = "BoxConnectionReportPattern";

        /// <summary>
        /// OpsBoxConnectionTableDocumentItem also reads this to locate templates, so setting it
        /// affects every instance.
        /// </summary>
        public static string ConfigPath { get; set; }

        public override string GetBaseFolder()
        {
            // For example, an installation root R gives R/Report/BoxConnection.
            var root = CaeAddin.Studio.Directories.ProgramInstallation;
            root = PathCombiner.Combine(root, "Report");
            root = PathCombiner.Combine(root, "BoxConnection");
            return root;
        }

        public override string GetSchemaName()
        {
            return BoxConnectionReportPattern;
        }

        public override string GetConfigName()
        {
            return OpsBoxConnectionReport.ConfigPath;
        }

        /// <summary>
        /// Builds the schema from classes marked with OpsBoxConnectionTableAttribute in the given
        /// assemblies.
        /// </summary>
        public static DocSchema CreateSchema(List<Assembly> assemblies)
        {
            var schema = DocSchema.Create(BoxConnectionReportPattern);
            schema.Assemblies.AddRange(assemblies);
            schema.TableAttributes.Add(typeof(OpsBoxConnectionTableAttribute));
            schema.FieldAttributes.Add(typeof(OpsBoxConnectionTableFieldAttribute));
            schema.DocumentItemType = typeof(OpsBoxConnectionTableDocumentItem);
            // Runs only after every assembly, attribute and item type has been registered above.
            schema.BuildSchema();
            return schema;
        }

        public void Update()
        {
            ReportUpdater.UpdateReport<OpsBoxConnectionReport, AddIn.Reports.BoxConnection.OpsBoxConnectionUpdateCmd>(this);
        }
    }
}
