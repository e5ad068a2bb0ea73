/*
 * Defines the signal cable register document: where its configuration folder lies, which schema it
 * builds and how it is refreshed. The DocumentAttribute binds the generic DocReportSerializer and
 * DocReportCreator to this type and shows it through DocReportView. CreateSchema and GetSchemaName
 * share SignalDicSchemaName. The schema's item type, OpsCableDicSignalPatternDocumentItem, reads
 * this class's static ConfigPath to locate templates. Update passes this instance to ReportUpdater
 * with the cable register update command closed over this type.
 */
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.CAE;
using CaeImages = Prisarix.CAE.Images;

namespace Prisarix.OPS.Reports
{
    /// <summary>
    /// Хранитель отчета пользовательского журнала (сигнал)
    /// </summary>
    [DocumentAttribute(
        Name = "Кабельный журнал",
        Text = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Кабельный_журнал,
        Category = OPS.AddIn.Localization.OpsAddinLocalizationDictionary.КабельныеЖурналы,
        Description = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Кабельный_журнал,
        Icon = CaeImages.Register1_16,
        IconSmall = CaeImages.Register1_20,
        FileExt = new string[] { "xml" },
        FileName = "Cable signal register.xml",
        DefaultFolder = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Кабельный_журнал,
        Serializer = typeof(DocReportSerializer<OpsCableDicSignalReport>),
        Creator = typeof(DocReportCreator<OpsCableDicSignalReport>),
        ViewTypes = new Type[] { typeof(Prisarix.CAE.Report.DocReportView) },
        DefaultDocumentApplications = new Studio.ApplicationTypeEnum[] { Studio.ApplicationTypeEnum.Graphic }, 
        DefaultOrder = 600)]
    public class OpsCableDicSignalReport : ReportDocument, IReportUpdater
    {
        // Single source for the schema name, so GetSchemaName always matches the name CreateSchema
        // creates.
        public const string SignalDicSchemaName = "SignalDicPattern";

        // Static and shared by every instance and by OpsCableDicSignalPatternDocumentItem; it is
        // null until assigned, and GetConfigName returns it unchanged.
        public static string ConfigPath { get; set; }

        #region ReportDocument

        /// <summary>
        /// Метод получения базового пути конфигурации отчета
        /// 
        /// </summary>
        /// <returns></returns>
        public override string GetBaseFolder()
        {
            // Example: for an installation folder X the result is X, then Report, then
            // SignalCableReport, each joined by PathCombiner.
            string digitalPath = CaeAddin.Studio.Directories.ProgramInstallation;
            digitalPath = OS.PathCombiner.Combine(digitalPath, "Report");
            digitalPath = OS.PathCombiner.Combine(digitalPath, "SignalCableReport");

            return digitalPath;
        }

        public override string GetSchemaName()
        {
            return SignalDicSchemaName;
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
            DocSchema result = DocSchema.Create(SignalDicSchemaName);
            result.Assemblies.AddRange(assemblies);

            // Registers the same table and field attribute pair as the interface and supply
            // registers.
            result.TableAttributes.Add(typeof(CableDicTableAttribute));
            result.FieldAttributes.Add(typeof(CableDicFieldAttribute));

            // Unlike the interface and supply registers, also registers the specification and
            // primitive data field attributes, so fields tagged with those types are added to this
            // schema.
            result.FieldAttributes.Add(typeof(CAE.Model.BoM.Spec.SpecFieldAttribute));
            result.FieldAttributes.Add(typeof(Prisarix.Data.DataFieldPrimitiveAttribute));
            // Ties the schema to the item type whose GetConfigPath returns this class's
            // ConfigPath.
            result.DocumentItemType = typeof(OpsCableDicSignalPatternDocumentItem);
            // Runs only after every setting above is in place on result.
            result.BuildSchema();
            return result;
        }
        #endregion

        #region IReportUpdater
        public void Update()
        {
            // The command type is the same generic one the other cable registers use, closed over
            // this report type.
            ReportUpdater.UpdateReport<OpsCableDicSignalReport, OPS.AddIn.Reports.InterfaceReport.OpsCableDicUpdateCmd<OpsCableDicSignalReport>>(this);
        }
        #endregion
    }
}
