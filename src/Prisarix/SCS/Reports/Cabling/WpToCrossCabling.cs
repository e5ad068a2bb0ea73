/*
 * Defines the WpToCrossCabling report and its document item. Templates sit under
 * Report/WpToCrossCabling in the program installation. The config name comes from the static
 * ConfigPath, which WpToCrossCablingPatternDocumentItem also returns, so templates resolve in the
 * config's folder. CreateSchema registers the given assemblies, the cabling table attribute and
 * three field attributes (cabling, primitive data, spec) before it builds the schema. Update hands
 * the report to ReportUpdater, parameterised with this report type and its own update command.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using static Prisarix.CAE.Project.CaeAddin;
using Prisarix.Data;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Solution;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.CAE.Project;

namespace Prisarix.SCS.Reports.Cabling
{
    public sealed class WpToCrossCabling : ReportDocument, IReportUpdater
    {
        public const string CableDicSchemaName = "WpToCrossCabling";

        /// <summary>
        /// Static and shared with the document item; until it is set, GetConfigName yields null and
        /// resolving a template throws.
        /// </summary>
        public static string? ConfigPath { get; set; }

        public override string GetBaseFolder()
        {
            return PathCombiner.Combine(CaeAddin.Studio.Directories.ProgramInstallation, "Report", CableDicSchemaName);
        }

        public override string GetSchemaName()
        {
            return CableDicSchemaName;
        }

        public override string GetConfigName()
        {
            return ConfigPath;
        }

        public static DocSchema CreateSchema(List<System.Reflection.Assembly> assemblies)
        {
            var schema = DocSchema.Create(CableDicSchemaName);
            schema.Assemblies.AddRange(assemblies);
            schema.TableAttributes.Add(typeof(CablingTableAttribute));
            schema.FieldAttributes.Add(typeof(CablingFieldAttribute));
            schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
            schema.FieldAttributes.Add(typeof(SpecFieldAttribute));

            // Registering this item type ties the schema's template lookup to this report's
            // ConfigPath.
            schema.DocumentItemType = typeof(WpToCrossCablingPatternDocumentItem);

            // Must run after all attribute types and the item type are added.
            schema.BuildSchema();
            return schema;
        }

        public void Update()
        {
            ReportUpdater.UpdateReport<WpToCrossCabling ,
                SCS.AddIn.Reports.Cabling.WpToCrossCabling.WpToCrossCablingUpdateCmd>(this);
        }
    }

    #region WpToCrossCablingDocumentItem

    [ItemSerializable]
    public class WpToCrossCablingPatternDocumentItem : CableDicPatternDocumentItem
    {
        protected override string GetConfigPath()
        {
            return WpToCrossCabling.ConfigPath;
        }

    }
    #endregion 
}
