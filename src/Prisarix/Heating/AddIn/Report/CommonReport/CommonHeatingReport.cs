/*
 * Defines the common heating report document type and the item type that goes with it. The
 * document attribute registers the report with the studio as an XML report shown in the report
 * view. The class supplies the schema name, the installation folder and a configuration name.
 * ConfigPath is a static property shared by the document and its items. Whatever value it holds is
 * therefore the configuration name for every report and item at once.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.AddIn.Report.Hydralic;
using Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams;
using Prisarix.Heating.Nets;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations;
using static Prisarix.OS;
using Prisarix.PipingDB;
using Prisarix.Platform;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.ReportGenerator;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Reflection;

namespace Prisarix.Heating.AddIn.Report.CommonReport
{
    /// <summary>
    /// The Serializer and Creator entries are generic over this class, so the studio saves and
    /// creates these documents as CommonHeatingReport.
    /// </summary>
    [DocumentAttribute(Name = "CommonHeatingReport",
                       Text = HtAddinLocalizationDictionary.ОбщийОтчет,
                       Category = StudioCoreLocalizationDictionary.Отчет,
                       Description = HtAddinLocalizationDictionary.ОбщийОтчет,

                       Icon = Images.ReportFull,
                       IconSmall = Images.ReportSmall,
                       FileExt = new[] { "xml" },
                       FileName = "CommonHeatingReport.xml",
                       DefaultFolder = HtAddinLocalizationDictionary.ОбщийОтчет,
                       Serializer = typeof(DocReportSerializer<CommonHeatingReport>),
                       Creator = typeof(DocReportCreator<CommonHeatingReport>),
                       DefaultOrder = 600,
                       ViewTypes = new[] { typeof(CAE.Report.DocReportView) },
                       DefaultDocumentApplications = new[] { ApplicationTypeEnum.Piping })]

    public sealed class CommonHeatingReport : ReportDocument, ICustomUpdateForTests
    {
        // This name is used both when the schema is created and when GetSchemaName answers, so the
        // two always match.
        private const string TableSchemaName = "CommonHeatingReportPattern";

        // This property is static and shared, so it stays null until something assigns it.
        // GetConfigName and the document items simply return whatever value it holds.
        public static string ConfigPath { get; set; }

        public override string GetBaseFolder()
        {
            // The base folder resolves to the program installation directory followed by Report
            // and CommonHeatingReport. It does not depend on where the document itself is saved.
            string res = CaeAddin.Studio.Directories.ProgramInstallation;
            res = PathCombiner.Combine(res, "Report", "CommonHeatingReport");
            return res;
        }

        // Builds the schema from the given assemblies. Table types are found by
        // CommonHeatingReportTableAttribute and field properties by
        // CommonHeatingTableFieldAttribute, and document items are of type
        // CommonHeatingReportDocumentItem. BuildSchema runs last, after all of these inputs are
        // registered.
        public static DocSchema CreateSchema(IEnumerable<Assembly> assemblies)
        {
            DocSchema res = DocSchema.Create(TableSchemaName);
            res.Assemblies.AddRange(assemblies);
            res.TableAttributes.Add(typeof(CommonHeatingReportTableAttribute));
            res.FieldAttributes.Add(typeof(CommonHeatingTableFieldAttribute));
            res.DocumentItemType = typeof(CommonHeatingReportDocumentItem);
            res.BuildSchema();
            return res;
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
    internal class CommonHeatingReportDocumentItem : HeatingRingHydralicDocumentItem
    {
        /// <summary>
        /// Items read the same static path as the document, so the document and its items use one
        /// configuration.
        /// </summary>
        protected override string GetConfigPath()
        {
            return CommonHeatingReport.ConfigPath;
        }
    }
}
