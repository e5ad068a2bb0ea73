/*
 * Defines the main-line cabling report and the document item it produces. The report's base folder
 * is Report/MainLineCabling under the program installation. Its config name is the static
 * ConfigPath, which MainLineCablingPatternDocumentItem also returns, so templates are found next
 * to the config file. CreateSchema builds a DocSchema with the report's name over the given
 * assemblies and accepts cabling tables plus cabling, primitive data and spec fields. Update
 * passes the report to ReportUpdater along with the add-in's main-line update command type.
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
    public sealed class MainLineCabling : ReportDocument, IReportUpdater
    {
        public const string CableDicSchemaName = "MainLineCabling";

        /// <summary>
        /// One value shared by every instance and by the document item; while it is unset,
        /// GetConfigName returns null and template lookup throws.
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

            // The item type registered here reads ConfigPath in GetDocTemplateFullPath.
            schema.DocumentItemType = typeof(MainLineCablingPatternDocumentItem);

            // Runs only after every attribute type and the item type are registered.
            schema.BuildSchema();
            return schema;
        }
        
        public void Update()
        {
            ReportUpdater.UpdateReport<MainLineCabling ,
                SCS.AddIn.Reports.Cabling.MainLineCabling.MainLineCablingUpdateCmd>(this);
        }
    }

    #region CaeWordCadDocumentItem
    [ItemSerializable]
    public class MainLineCablingPatternDocumentItem : CableDicPatternDocumentItem
    {
        protected override string GetConfigPath()
        {
            return MainLineCabling.ConfigPath;
        }

    }
    #endregion
}
