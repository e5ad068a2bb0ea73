/*
 * Defines the BalancingReport document type, which the Document attribute registers with the
 * studio as an XML file with its own serializer, creator and view. CreateSchema builds the report
 * schema from the given assemblies. It picks up tables marked with BalancingReportTableAttribute
 * and fields marked with HeatingHydralicTableFieldAttribute, and it uses
 * BalancingReportDocumentItem as the item type. The config name comes from a static ConfigPath
 * that the report and its document item share.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.CAE.Project;
using Prisarix.Heating.AddIn.Localization;
using static Prisarix.OS;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio;

namespace Prisarix.Heating.AddIn.Report.Hydralic.BalancingReport
{
    [Document(
        Name = "BalancingReport",
        Text = HtAddinLocalizationDictionary.НастройкиАрматуры,
        Category = HtAddinLocalizationDictionary.ГидравлическийРасчет,
        Description = HtAddinLocalizationDictionary.НастройкиАрматуры,
        Icon = Images.Project_Document_Table,
        IconSmall = Images.Project_Document_TableSmall,
        FileExt = new[] {"xml"},
        FileName = "BalancingReport.xml",
        DefaultFolder = HtAddinLocalizationDictionary.НастройкиАрматуры,
        Serializer = typeof(DocReportSerializer<BalancingReport>),
        Creator = typeof(DocReportCreator<BalancingReport>),
        ViewTypes = new[] { typeof(DocReportView) },
        DefaultDocumentApplications = new[] { ApplicationTypeEnum.DataBaseAndDoc },
        DefaultOrder = 600)]
    public sealed class BalancingReport : ReportDocument, Prisarix.CAE.Report._Common.ICustomUpdateForTests
    {
        public BalancingReport()
        {
        }
        // CreateSchema and GetSchemaName both use this one constant, so the schema that is built
        // and the schema that is requested have the same name.
        private const string TableSchemaName = "BalancingReportPattern";
        
        // Static, so one value serves every report instance and every BalancingReportDocumentItem.
        // It stays null until something sets it.
        public static string ConfigPath { get; set; }

        public override string GetBaseFolder()
        {
            // Patterns are looked up under the installation folder at Report/BalancingReport.
            string folder = CaeAddin.Studio.Directories.ProgramInstallation;
            folder = PathCombiner.Combine(folder, "Report", "BalancingReport");
            return folder;
        }

        public static DocSchema CreateSchema(IEnumerable<Assembly> assemblies)
        {
            var result = DocSchema.Create(TableSchemaName);
            result.Assemblies.AddRange(assemblies);
            result.TableAttributes.Add(typeof(BalancingReportTableAttribute));
            result.FieldAttributes.Add(typeof(HeatingHydralicTableFieldAttribute));
            result.DocumentItemType = typeof(BalancingReportDocumentItem);
            // BuildSchema runs last, after all assemblies, attribute types and the item type have
            // been registered.
            result.BuildSchema();
            return result;
        }

        public override string GetSchemaName()
        {
            return TableSchemaName;
        }

        public override string GetConfigName()
        {
            return ConfigPath;
        }
    }

    [ItemSerializable]
    class BalancingReportDocumentItem : HeatingRingHydralicDocumentItem
    {
        protected override string GetConfigPath()
        {
            return BalancingReport.ConfigPath;
        }
    }

    [ItemSerializable]
    public class BalancingReportTableItem : PatternTableItem
    {
    }

    /// <summary>
    /// Tables marked with this attribute use BalancingReportTableItem as their pattern item type.
    /// </summary>
    public class BalancingReportTableAttribute : DocSchemaTableAttribute
    {
        public BalancingReportTableAttribute()
        {
            PatternTableItemType = typeof(BalancingReportTableItem);
        }
    }
}
