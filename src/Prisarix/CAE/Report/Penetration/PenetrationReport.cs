/*
 * Defines the penetration report document. The Document attribute registers it with its
 * serializer, creator, view, file name and icons. The class supplies the schema name,
 * configuration path and base folder that the report framework asks for. Update hands this
 * instance to ReportUpdater together with PenetrationReportUpdateCommand, which rebuilds the
 * content. GetConfigName returns the static ConfigPath exactly as callers set it, so it is null
 * until ConfigPath is assigned.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Penetration.Attributes;
using Prisarix.Data;
using static Prisarix.OS;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.DocCore;

#pragma warning disable CS1591

namespace Prisarix.CAE.Report.Penetration;

[Document(
	Name = "Спецификация отверстий",
	Text = CaeProjectLocalizationDictionary.СпецификацияОтверстий,
	Category = StudioCoreLocalizationDictionary.Отчеты,
	Description = CaeProjectLocalizationDictionary.СпецификацияОтверстий,
	Icon = Images.таблица,
	IconSmall = Images.таблица16,
	FileExt = new[] { "xml" },
	FileName = "Спецификация отверстий.xml",
	DefaultFolder = CaeProjectLocalizationDictionary.СпецификацияОтверстий,
	Serializer = typeof(DocReportSerializer<PenetrationReport>),
	Creator = typeof(DocReportCreator<PenetrationReport>),
	ViewTypes = new[] { typeof(DocReportView) },
	DefaultOrder = 600)]
public sealed class PenetrationReport : ReportDocument, IReportUpdater
{
    /// <summary>
    /// Имя схемы.
    /// </summary>
    private const string SchemaName = "PenetrationReportSchema";

    /// <summary>
    /// Путь к файлу конфигурации документа для создания спецификации
    /// </summary>
    public static string ConfigPath { get; set; }

    /// <summary>
    /// Обновление отчета
    /// </summary>
    public void Update()
    {
        // The generic arguments choose the report type and the command class that refills it.
        ReportUpdater.UpdateReport<PenetrationReport, PenetrationReportUpdateCommand>(this);
    }

    /// <summary>
    /// Создает схему документа
    /// </summary>
    /// <param name="assemblies">Сборки</param>
    /// <returns>Схема</returns>
    public static DocSchema CreateSchema(IEnumerable<Assembly> assemblies)
    {
        var schema = DocSchema.Create(SchemaName);
        schema.Assemblies.AddRange(assemblies);
        // Record classes are recognised by this table attribute, and their fields by any of the
        // three field attributes added below.
        schema.TableAttributes.Add(typeof(PenetrationRecordAttribute));
        schema.FieldAttributes.Add(typeof(PenetrationRecordFieldAttribute));
        schema.FieldAttributes.Add(typeof(Model.BoM.Spec.SpecFieldAttribute));
        schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
        schema.DocumentItemType = typeof(PenetrationTableDocumentItem);
        // The assemblies, attribute types and item type are all set before this call, so the
        // schema is built from them.
        schema.BuildSchema();
        return schema;
    }

    /// <inheritdoc />
    public override string GetSchemaName()
    {
        return SchemaName;
    }

    /// <inheritdoc />
    public override string GetConfigName()
    {
        return ConfigPath;
    }

    /// <inheritdoc />
    public override string GetBaseFolder()
    {
        // Null-conditional access gives null when the add-in or its directories are not set up,
        // and the guard then throws instead of building a bad path.
        string programInstallation = CaeAddin.Studio?.Directories?.ProgramInstallation;
        Guard.ThrowIf.Variable.IsNull(programInstallation, "path");
        // For an installation folder D:\App, the result is D:\App\Report\PenetrationReport.
        return PathCombiner.Combine(programInstallation, "Report", nameof(PenetrationReport));
    }
}
