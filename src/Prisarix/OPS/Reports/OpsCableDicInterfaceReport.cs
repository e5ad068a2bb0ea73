/*
 * Defines the interface cable register document: where its configuration folder lies, which schema
 * it builds and how it is refreshed. The DocumentAttribute binds the generic DocReportSerializer
 * and DocReportCreator to this type and shows it through DocReportView. GetSchemaName and
 * CreateSchema share InterfaceDicSchemaName. The schema's item type,
 * OpsCableDicInterfacePatternDocumentItem, reads this class's static ConfigPath to locate template
 * files. Update passes this instance to ReportUpdater together with the interface update command.
 */
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.CAE;
using CaeImages = Prisarix.CAE.Images;

namespace Prisarix.OPS.Reports
{
    /// <summary>
    /// Хранитель отчета пользовательского журнала (шлейфы)
    /// </summary>
    [DocumentAttribute(
        Name = "Кабельный журнал интерфейсных шлейфов",
        Text = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Кабельный_журнал_интерфейсных_шлейфов,
        Category = OPS.AddIn.Localization.OpsAddinLocalizationDictionary.КабельныеЖурналы,
        Description = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Кабельный_журнал_интерфейсных_шлейфов,
        Icon = CaeImages.Register1_16,
        IconSmall = CaeImages.Register1_20,
        FileExt = new string[] { "xml" },
        FileName = "Cable interface register.xml",
        DefaultFolder = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Кабельный_журнал_интерфейсных_шлейфов,
        Serializer = typeof(DocReportSerializer<OpsCableDicInterfaceReport>),
        Creator = typeof(DocReportCreator<OpsCableDicInterfaceReport>),
        ViewTypes = new Type[] { typeof(Prisarix.CAE.Report.DocReportView) },
        DefaultDocumentApplications = new Studio.ApplicationTypeEnum[] { Studio.ApplicationTypeEnum.Graphic }, 
        DefaultOrder = 700)]
    public class OpsCableDicInterfaceReport:  ReportDocument, IReportUpdater
    {
        // Single source for the schema name, so the name GetSchemaName reports always matches the
        // one CreateSchema creates.
        public const string InterfaceDicSchemaName = "InterfaceDicPattern";

        // Static, so every instance and OpsCableDicInterfacePatternDocumentItem read one shared
        // value; it is null until assigned, and GetConfigName returns it unchanged.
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
            // InterfaceCableReport, each joined by PathCombiner.
            string digitalPath = CaeAddin.Studio.Directories.ProgramInstallation;
            digitalPath = OS.PathCombiner.Combine(digitalPath, "Report");
            digitalPath = OS.PathCombiner.Combine(digitalPath, "InterfaceCableReport");

            return digitalPath;
        }

        public override string GetSchemaName()
        {
            return InterfaceDicSchemaName;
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
            DocSchema result = DocSchema.Create(InterfaceDicSchemaName);
            result.Assemblies.AddRange(assemblies);

            // Registers the cable register table and field attribute types the schema is built
            // from; the signal and supply registers register the same pair.
            result.TableAttributes.Add(typeof(CableDicTableAttribute));
            result.FieldAttributes.Add(typeof(CableDicFieldAttribute));
            // Ties the schema to the item type whose GetConfigPath returns this class's
            // ConfigPath.
            result.DocumentItemType = typeof(OpsCableDicInterfacePatternDocumentItem);
            // Runs after the assemblies, attributes and item type are all set on result, so it
            // builds from the complete configuration.
            result.BuildSchema();
            return result;
        }
        #endregion

        #region IReportUpdater
        public void Update()
        {
            // The command is the generic cable register update command closed over this report
            // type, in the same form as the signal and supply registers.
            ReportUpdater.UpdateReport<OpsCableDicInterfaceReport, OPS.AddIn.Reports.InterfaceReport.OpsCableDicUpdateCmd<OpsCableDicInterfaceReport>>(this);
        }
        #endregion
    }
}
