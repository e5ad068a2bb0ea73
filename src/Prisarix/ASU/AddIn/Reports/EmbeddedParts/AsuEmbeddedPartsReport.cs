/*
 * Document type for the embedded parts list. ConfigPath is static, so every instance shares it.
 * TemplateFolder, the base folder and the config name are all derived from it, which means it must
 * be set before reports look for templates. CreateSchema registers a named document schema that
 * ties the record assemblies to the table attribute, the field attribute and the document item
 * type. Update hands the rebuild to the common report updater, passing this report and the update
 * command type.
 */
using Prisarix.CAE.Report._Common;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Attributes;
using Prisarix.CAE.Report;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Studio;
using Prisarix.CAE;
using Prisarix.Graphic;
using Prisarix.Common.Guard;
using Prisarix.ASU.AddIn.Localization;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Images = Prisarix.Platform.Images;

namespace Prisarix.ASU.AddIn.Reports.EmbeddedParts;

[DocumentAttribute(Name =               "AsuEmbeddedParts",
                   Text =               AsuAddinLocalizationDictionary.ВедомостьЗакладныхКонструкций,
                   Category =           KitLocalizationDictionary.РасчетныеДокументы,
                   Description =        AsuAddinLocalizationDictionary.ВедомостьЗакладныхКонструкций,
                   Icon =               Images.AcadPez,
                   IconSmall =          Images.AcadPezSm,
                   FileExt =            ["xml"],
                   FileName =           @"Embedded parts list.xml",
                   DefaultFolder =      AsuAddinLocalizationDictionary.ВедомостьЗакладныхКонструкций,
                   Serializer =         typeof(DocReportSerializer<AsuEmbeddedPartsReport>),
                   Creator =            typeof(DocReportCreator<AsuEmbeddedPartsReport>),
                   ViewTypes =          [typeof(DocReportView)],
                   DefaultDocumentApplications =[ApplicationTypeEnum.AutoCAD],
                   DefaultOrder =       215)]
public sealed class AsuEmbeddedPartsReport : ReportDocument, IReportUpdater
{
    public const string SchemaName = "AsuEmbeddedPartsPattern";
    /// <summary>
    /// Starts empty; the setter rejects null, so the path can only become another string.
    /// </summary>
    private static string _configPath = string.Empty;
    public static string ConfigPath
    {
        get => _configPath;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _configPath = value;
        }
    }
    /// <summary>
    /// For example, ".../Report/EmbeddedParts/EmbeddedParts.config" gives
    /// ".../Report/EmbeddedParts". A null directory result becomes an empty string.
    /// </summary>
    public static string TemplateFolder => Path.GetDirectoryName(ConfigPath) ?? string.Empty;
    public override string GetBaseFolder() => TemplateFolder;
    public override string GetSchemaName() => SchemaName;
    public override string? GetConfigName() => ConfigPath;
    /// <summary>
    /// Assemblies, attribute types and the document item type are all set on the schema before
    /// BuildSchema, which is called last.
    /// </summary>
    public static void CreateSchema(List<Assembly> assemblies)
    {
        Guard.ThrowIf.Argument.IsNull(assemblies, nameof(assemblies));
        var schema = DocSchema.Create(SchemaName);
        schema.Assemblies.AddRange(assemblies);
        schema.TableAttributes.Add(typeof(AsuEmbeddedPartsTableAttribute));
        schema.FieldAttributes.Add(typeof(AsuEmbeddedPartsFieldAttribute));
        schema.DocumentItemType = typeof(AsuEmbeddedPartsDocumentItem);
        schema.BuildSchema();
    }
    public void Update()
    {
        // The generic arguments tell the shared updater which report type to rebuild and which
        // command does the work.
        ReportUpdater.UpdateReport<AsuEmbeddedPartsReport, AsuEmbeddedPartsUpdateCmd>(this);
    }
}
