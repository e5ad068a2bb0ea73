/*
 * Declares the XML document type for the list of small circulating rings, which the generic
 * DocReport serializer, creator and view handle. Its schema binds the table to
 * SmallHydralicRingRecord through the SmallRingsHydralicTable and SmallRingsHydralicTableField
 * attribute types. It uses SmallRingsHydralicDocumentItem, whose GetConfigPath reads this class's
 * static ConfigPath. SmallHydralicRingsUpdateCmd fills one root document of this type with all
 * networks and creates one child document of the same type for each network.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using Prisarix.CAE.Report._Common;
using Prisarix.Data;
using Prisarix.Heating.AddIn.Localization;
using static Prisarix.OS;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using documentAttr = Prisarix.Studio.Attributes.DocumentAttribute;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations;
using System.IO;
using Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams;
using Prisarix.Platform;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;

namespace Prisarix.Heating.AddIn.Report.Hydralic.SmallRingsReport
{
    /// <summary>Документ тепловых сетей и оборудования отопления</summary>
    [Document(
        Name = "RingsReport",
        Text = HtAddinLocalizationDictionary.ВедомостьЦиркуляционныхКолец,
        Category = HtAddinLocalizationDictionary.ГидравлическийРасчет,
        Description = HtAddinLocalizationDictionary.ВедомостьЦиркуляционныхКолец,
        Icon = Images.StatusSucces32,
        IconSmall = Images.StatusSucces16,
        FileExt = new[] { "xml" },
        FileName = "SmallCirculatingRings.xml",
        DefaultFolder = HtAddinLocalizationDictionary.ГидравлическийРасчетМалыхКолец,
        Serializer = typeof(DocReportSerializer<SmallHydralicRingsReport>),
        Creator = typeof(DocReportCreator<SmallHydralicRingsReport>),
        ViewTypes = new[] { typeof(DocReportView) },
        DefaultDocumentApplications = new[] { ApplicationTypeEnum.Office },
        DefaultOrder = 500)
    ]
    public class SmallHydralicRingsReport : ReportDocument, ICustomUpdateForTests
    {
        public const string TableSchemaName = "SmallRingsHydralicPattern";

        // The base folder is the program installation directory joined with the Report and
        // SmallRings segments, so it does not depend on the opened project.
        public override string GetBaseFolder()
        {
            var caeReportsFolder = CaeAddin.Studio.Directories.ProgramInstallation;
            caeReportsFolder = PathCombiner.Combine(caeReportsFolder, "Report", "SmallRings");
            return caeReportsFolder;
        }

        // BuildSchema is called only after the assemblies, the table attribute, the three field
        // attribute types and the SmallRingsHydralicDocumentItem item type are all set.
        public static DocSchema CreateSchema(List<Assembly> assemblies)
        {
            var docSchema = DocSchema.Create(TableSchemaName);
            docSchema.Assemblies.AddRange(assemblies);

            docSchema.TableAttributes.Add(typeof(SmallRingsHydralicTableAttribute));

            docSchema.FieldAttributes.Add(typeof(SmallRingsHydralicTableFieldAttribute));
            docSchema.FieldAttributes.Add(typeof(CAE.Model.BoM.Spec.SpecFieldAttribute));
            docSchema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
            
            docSchema.DocumentItemType = typeof(SmallRingsHydralicDocumentItem);

            docSchema.BuildSchema();
            return docSchema;
        }

        public override string GetSchemaName()
        {
            return TableSchemaName;
        }

        public override string GetConfigName()
        {
            return ConfigPath;
        }

        // A single static value shared by every instance and read by
        // SmallRingsHydralicDocumentItem. It stays null until assigned.
        public static string ConfigPath { get; set; }
    }
}
