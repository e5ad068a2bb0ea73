/*
 * Defines the signal list report document. The document attribute registers its type, file
 * extension, serializer, creator and view, while the class supplies the schema name, the config
 * path and the template folder derived from it. The config path is static and shared by every
 * report instance; it is set by the installer, and the base folder, config name and template
 * lookups all read it. CreateSchema builds the schema that maps the record's table and field
 * attributes, and Update rebuilds the content through the update command.
 */
using Prisarix.ASU.AddIn.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Kit.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Reflection;
using Images = Prisarix.Studio.Images;
namespace Prisarix.ASU.AddIn.Reports.SignalList;

[Document(Name = "AsuSignalList", Text = AsuAddinLocalizationDictionary.ВедомостьСигналов, Category = KitLocalizationDictionary.Отчеты, Description = AsuAddinLocalizationDictionary.ВедомостьСигналов, Icon = Images.ReestFree, IconSmall = Images.ReestFreeSmall, FileExt = ["xml"], FileName = "Signal list.xml", DefaultFolder = AsuAddinLocalizationDictionary.ВедомостьСигналов, Serializer = typeof(DocReportSerializer<AsuSignalListReport>), Creator = typeof(DocReportCreator<AsuSignalListReport>), ViewTypes = [typeof(DocReportView)], DefaultDocumentApplications = [ApplicationTypeEnum.DocumentManager], DefaultOrder = 210)]
public sealed class AsuSignalListReport : ReportDocument, IReportUpdater
{
    public const string SchemaName = "AsuSignalListPattern";
    /// <summary>
    /// Static, so one path serves all report documents; it stays an empty string until it is
    /// assigned.
    /// </summary>
    private static string _configPath = string.Empty;

    public static string ConfigPath // Полный путь к файлу конфигурации.
    {
        get { return _configPath; }
        set
        {
            // Null is rejected, but an empty string is accepted.
            Guard.ThrowIf.Argument.IsNull(value);
            _configPath = value;
        }
    }

    /// <summary>
    /// Directory of the config file: for example, ...\Report\SignalList\SignalList.config gives
    /// ...\Report\SignalList. A null directory becomes an empty string.
    /// </summary>
    public static string TemplateFolder => Path.GetDirectoryName(ConfigPath) ?? string.Empty;

    public override string GetBaseFolder()
    {
        return TemplateFolder;
    }

    public override string GetSchemaName()
    {
        return SchemaName;
    }

    public override string GetConfigName()
    {
        return ConfigPath;
    }

    /// <summary>
    /// The caller chooses which assemblies are scanned; the installer passes only the one holding
    /// the record class.
    /// </summary>
    public static DocSchema CreateSchema(List<System.Reflection.Assembly> assemblies)
    {
        Guard.ThrowIf.Argument.IsNull(assemblies);
        DocSchema schema = DocSchema.Create(SchemaName);
        schema.Assemblies.AddRange(assemblies);
        // Registers the attribute types that mark table classes and column properties in the
        // scanned assemblies.
        schema.TableAttributes.Add(typeof(AsuSignalListTableAttribute));
        schema.FieldAttributes.Add(typeof(AsuSignalListFieldAttribute));
        schema.DocumentItemType = typeof(AsuSignalListDocumentItem);
        // Called last, after the assemblies, attribute types and document item type are set.
        schema.BuildSchema();
        return schema;
    }

    /// <summary>
    /// Hands this report and the update command type to the shared report updater.
    /// </summary>
    public void Update()
    {
        ReportUpdater.UpdateReport<AsuSignalListReport, AsuSignalListUpdateCmd>(this);
    }
}
