/*
 * Defines the current calculation table document: its configuration folder, its schema and how it
 * is refreshed. The DocumentAttribute binds the generic DocReportSerializer and DocReportCreator
 * to this type and shows it through DocReportView. CreateSchema builds the CurrentTablePattern
 * schema from the current table attributes and sets OpsCurrentTableDocumentItem as its item type.
 * That item reads the static ConfigPath to find template files. Update hands this instance to
 * ReportUpdater with the current update command.
 */
using Prisarix.CAE.Project;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.CAE;
using CaeImages = Prisarix.CAE.Images;

namespace Prisarix.OPS.Reports
{
    /// <summary>
    /// Расчет токов РИП
    /// </summary>
    [DocumentAttribute(
        Name = "Расчет токов РИП",
        Text = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Расчет_токов_РИП,
        Category = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Расчет_токов_РИП,
        Description = OPS.AddIn.Localization.OpsAddinLocalizationDictionary.РасчетТоковРИП,
        Icon = CaeImages.Document_xml_16,
        IconSmall = CaeImages.Document_xml_20,
        FileExt = new string[] { "xml" },
        FileName = "Таблица токов.xml",
        DefaultFolder = OPS.AddIn.Localization.OpsAddinLocalizationDictionary.РасчетТоковРИП,
        Serializer = typeof(DocReportSerializer<OpsCurrentReport>),
        Creator = typeof(DocReportCreator<OpsCurrentReport>),
        ViewTypes = new Type[] { typeof(Prisarix.CAE.Report.DocReportView) },
        DefaultDocumentApplications = new Studio.ApplicationTypeEnum[] { Studio.ApplicationTypeEnum.Graphic },
        DefaultOrder = 1700)]
    public class OpsCurrentReport : ReportDocument, IReportUpdater
    {
        /// <summary>
        /// Метод получения базового пути конфигурации отчета
        /// 
        /// </summary>
        /// <returns></returns>
        public override string GetBaseFolder()
        {
            // Example: for an installation folder X the result is X, then Report, then
            // CurrentReport, each joined by PathCombiner.
            string digitalPath = CaeAddin.Studio.Directories.ProgramInstallation;
            digitalPath = OS.PathCombiner.Combine(digitalPath, "Report");
            digitalPath = OS.PathCombiner.Combine(digitalPath, "CurrentReport");

            return digitalPath;
        }

        public override string GetSchemaName()
        {
            // The same literal is passed to DocSchema.Create in CreateSchema; the two must stay
            // equal, or the report will ask for a schema name that is never created.
            return "CurrentTablePattern";
        }

        public override string GetConfigName()
        {
            // Returns the static ConfigPath unchanged, which is null until assigned.
            return ConfigPath;
        }

        // Static, so every instance and OpsCurrentTableDocumentItem read one shared value.
        public static string ConfigPath { get; set; }

        public static DocSchema CreateSchema(
            List<Assembly> assemblies)
        {
            // Must match the literal returned by GetSchemaName.
            DocSchema result = DocSchema.Create("CurrentTablePattern");

            result.Assemblies.AddRange(assemblies);
            // Registers the current table attribute pair, and below it the specification and
            // primitive data field attributes, as the types the schema is built from.
            result.TableAttributes.Add(typeof(OpsCurrentTableAttribute));
            result.FieldAttributes.Add(typeof(OpsCurrentTableFieldAttribute));
            result.FieldAttributes.Add(typeof(CAE.Model.BoM.Spec.SpecFieldAttribute));
            result.FieldAttributes.Add(typeof(Prisarix.Data.DataFieldPrimitiveAttribute));
            // Ties the schema to the item whose GetConfigPath returns this class's ConfigPath.
            result.DocumentItemType = typeof(OpsCurrentTableDocumentItem);
            // Runs only after every setting above is in place on result.
            result.BuildSchema();
            return result;
        }
        #region IReportUpdater
        public void Update()
        {
            // Unlike the cable registers, the command here is a non-generic type bound to this
            // report.
            ReportUpdater.UpdateReport<OpsCurrentReport, OPS.AddIn.Reports.Current.OpsCurrentUpdateCmd>(this);
        }
        #endregion
    }
}
