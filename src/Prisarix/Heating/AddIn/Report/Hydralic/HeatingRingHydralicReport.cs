/*
 * Declares the XML document type for the hydraulic report of circulation rings, which the generic
 * DocReport serializer, creator and view handle. Its schema binds the table to
 * HeatingRingHydralicRecord through the HeatingRingHydralicTable and HeatingHydralicTableField
 * attribute types. Its base folder comes from the installation directory plus a fixed subpath. The
 * configuration name is a static property, so every instance of this report shares one value.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report;
using Prisarix.Data;
using Prisarix.Heating.AddIn.Localization;
using static Prisarix.OS;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Project;
using Prisarix.Studio.Solution;
using documentAttr = Prisarix.Studio.Attributes.DocumentAttribute;

namespace Prisarix.Heating.AddIn.Report.Hydralic
{
    /// <summary>Документ Гидравлического отчета отопления</summary>
    [Document(
        Name = "HydralicRingsReport",
        Text = HtAddinLocalizationDictionary.ВедомостьГидравлическогоРасчетаЦиркуляционныхКолец,
        Category = HtAddinLocalizationDictionary.ГидравлическийРасчет,
        Description = HtAddinLocalizationDictionary.ВедомостьГидравлическогоРасчетаЦиркуляционныхКолец,
        Icon = Images.StatusSucces32,
        IconSmall = Images.StatusSucces16,
        FileExt = new[] { "xml" },
        FileName = "HydralicReportForMainCirculatingRing.xml",
        DefaultFolder = HtAddinLocalizationDictionary.ГидравлическийРасчетЦиркуляционногоКольца,
        Serializer = typeof(DocReportSerializer<HeatingRingHydralicReport>),
        Creator = typeof(DocReportCreator<HeatingRingHydralicReport>),
        ViewTypes = new[] { typeof(DocReportView) },
        DefaultDocumentApplications = new[] { ApplicationTypeEnum.Office },
        DefaultOrder = 400)
    ]
    public class HeatingRingHydralicReport : ReportDocument, ICustomUpdateForTests
    {
        public const string TableSchemaName = "HeatingRingHydralicPattern";

        // The base folder is the program installation directory joined with the Report and
        // HydralicReport segments, so it does not depend on the opened project.
        public override string GetBaseFolder()
        {
            var caeReportsFolder = CaeAddin.Studio.Directories.ProgramInstallation;
            caeReportsFolder = PathCombiner.Combine(caeReportsFolder, "Report", "HydralicReport");
            return caeReportsFolder;
        }

        // Sets up a new schema named TableSchemaName with the supplied assemblies, the table
        // attribute type, three field attribute types and the document item type. BuildSchema is
        // called only after all of these are set.
        public static DocSchema CreateSchema(List<Assembly> assemblies)
        {
            var docSchema = DocSchema.Create(TableSchemaName);
            docSchema.Assemblies.AddRange(assemblies);
            docSchema.TableAttributes.Add(typeof(HeatingRingHydralicTableAttribute));
            docSchema.FieldAttributes.Add(typeof(HeatingHydralicTableFieldAttribute));
            docSchema.FieldAttributes.Add(typeof(CAE.Model.BoM.Spec.SpecFieldAttribute));
            docSchema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
            docSchema.DocumentItemType = typeof(HeatingRingHydralicDocumentItem);
            docSchema.BuildSchema();
            return docSchema;
        }

        public override string GetSchemaName() => TableSchemaName;

        public override string GetConfigName() => ConfigPath;

        // This value is static and can be set from outside. It stays null until assigned, and in
        // that case GetConfigName returns null.
        public static string ConfigPath { get; set; }
    }
}
