/*
 * Defines the "heating devices" report document and its table schema. It also defines the record,
 * attribute and item types that the schema is built from. CreateSchema registers assemblies, table
 * and field attributes and the document item type, then builds the schema under
 * SoundTableSchemaName. The same name is returned by GetSchemaName. The static ConfigPath is used
 * both as the config name and to find the folder for document templates.
 */
namespace Prisarix.Heating.Reports
{
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using Prisarix.Reflection;
    using Prisarix.CAE;
    using Prisarix.CAE.Localization;
    using Prisarix.CAE.Model.BoM.Spec;
    using Prisarix.CAE.Project;
    using Prisarix.CAE.Report;
    using Prisarix.CAE.Report._Common;
    using Prisarix.Data;
    using Prisarix.Heating.AddIn.Localization;
    using static Prisarix.OS;
    using Prisarix.Studio.Attributes;
    using Prisarix.Studio.Core.Localization;
    using Prisarix.Studio.DocCore;
    using Prisarix.Studio.Reflection;
    using ItemAttribute = Prisarix.Reflection.ItemAttribute;

    [NotForAutoTest]
    [Document(Name = "Приборы отопления"
        , Text = CaeProjectLocalizationDictionary.МонтажнаяВедомостьОборудования
        , Category = StudioCoreLocalizationDictionary.ПоСпору3
        , Description = HtAddinLocalizationDictionary.МонтажнаяВедомостьПоПриборамОтопления
        , Icon = Prisarix.Heating.AddIn.Images.ReportFull
        , IconSmall = Prisarix.Heating.AddIn.Images.ReportSmall
        , FileExt = new[] { "xml" }
        , FileName = "Приборы отопления.xml"
        , DefaultFolder = CaeProjectLocalizationDictionary.НаружныеСети
        , Serializer = typeof(DocReportSerializer<HtDeviceNodeListReport>)
        , Creator = typeof(DocReportCreator<HtDeviceNodeListReport>)
        , ViewTypes = new[] { typeof(DocReportView) }
        , DefaultOrder = 300
        , User = false)]
    public class HtDeviceNodeListReport : ReportDocument
    {
        // Returns a path under the program installation directory with Report and DeviceReport
        // added in that order.
        public override string GetBaseFolder()
        {
            string programInstallationDir = CaeAddin.Studio.Directories.ProgramInstallation;
            programInstallationDir = PathCombiner.Combine(programInstallationDir, "Report", "DeviceReport");
            return programInstallationDir;
        }

        //Для таблицы
        public const string SoundTableSchemaName = "HtDeviceNodeListPattern";

        // All assemblies and attributes must be added before BuildSchema, because the build uses
        // them. Types marked with HtDeviceNodeTable, such as HtDeviceNodeListRecord, supply the
        // tables, and properties carrying any of the three field attributes supply the columns.
        public static DocSchema CreateSchema(List<Assembly> assemblies)
        {
            DocSchema schema = DocSchema.Create(SoundTableSchemaName);

            schema.Assemblies.AddRange(assemblies);

            schema.TableAttributes.Add(typeof(HtDeviceNodeTableAttribute));
            schema.FieldAttributes.Add(typeof(HtDeviceNodeTableFieldAttribute));

            schema.FieldAttributes.Add(typeof(SpecFieldAttribute));
            schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));

            schema.DocumentItemType = typeof(HtDeviceNodeTableDocumentItem);
            schema.BuildSchema();

            return schema;
        }

        public override string GetSchemaName()
        {
            return SoundTableSchemaName;
        }

        // Returns the static ConfigPath, which stays null until something assigns it.
        public override string GetConfigName()
        {
            return ConfigPath;
        }

        // Static, so every report and document item reads the same path.
        public static string ConfigPath { get; set; }
    }

    [HtDeviceNodeTable(Text = HtAddinLocalizationDictionary.ЗаписьТаблицыУзловОтопления)]
    public class HtDeviceNodeListRecord
    {
        [HtDeviceNodeTableField]
        public int BuildingIndex { get; set; }

        [HtDeviceNodeTableField]
        public int FloorNumber { get; set; }

        [HtDeviceNodeTableField]
        public string HtDeviceNodeName { get; set; }

        [HtDeviceNodeTableField]
        public int Count { get; set; }
    }

    public class HtDeviceNodeTableAttribute : DocSchemaTableAttribute
    {
        /// <summary>
        /// Links tables of this kind to the HtDeviceNodeTablePatternTableItem type.
        /// </summary>
        public HtDeviceNodeTableAttribute()
        {
            PatternTableItemType = typeof(HtDeviceNodeTablePatternTableItem);
        }
    }

    [ItemSerializable]
    public class HtDeviceNodeTablePatternTableItem : PatternTableItem
    {
    }

    /// <summary>
    /// A marker with no members; only its presence on a property counts.
    /// </summary>
    public class HtDeviceNodeTableFieldAttribute : ItemAttribute
    {
        public HtDeviceNodeTableFieldAttribute()
        {
        }
    }

    [ItemSerializable]
    public class HtDeviceNodeTableDocumentItem : CaeWordCadPatternDocumentItem
    {
        /// <summary>
        /// Sets an A4 page format and the values 26 and 28 for the first and following pages.
        /// </summary>
        public HtDeviceNodeTableDocumentItem()
        {
            PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
            PerStartPage = 26;
            PerNextPage = 28;
        }

        /// <summary>
        /// Takes the directory of the config path, makes it absolute and adds fName. For example,
        /// ConfigPath "cfg/a.xml" with fName "t.docx" gives the full path of cfg/t.docx. A null
        /// ConfigPath makes GetFullPath throw ArgumentNullException.
        /// </summary>
        public override string GetDocTemplateFullPath(string fName)
        {
            string configDirectory = Path.GetFullPath(Path.GetDirectoryName(GetConfigPath()));
            return PathCombiner.Combine(configDirectory, fName);
        }

        /// <summary>
        /// Virtual, so a derived item can point template lookup at another config file.
        /// </summary>
        protected virtual string GetConfigPath()
        {
            return HtDeviceNodeListReport.ConfigPath;
        }
    }
}
