/*
 * Defines the manual fire alarm report document. It fixes the schema name, the template folder
 * under the program installation and the config file name, and it carries a config item whose
 * sorting type it exposes as an editable property. Update hands the report to ReportUpdater
 * together with the table update command type. CreateSchema builds a DocSchema under the same
 * schema name from the given assemblies and registers the table attribute, the field attributes
 * and the table document item type. ConfigPath is static, so every instance shares it, and the
 * table document item also resolves its template files from it.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Data;
using System.IO;
using System.Runtime.CompilerServices;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.OPS.AddIn.Reports.FireZoneReport;
using static Prisarix.OS;


namespace Prisarix.OPS.AddIn.Reports.ManualFireAlarmReport;

public sealed class OpsManualFireAlarmReport : ReportDocument, IReportUpdater
{
    /// <summary>
    /// GetSchemaName and CreateSchema both use this name, so the schema a report asks for matches
    /// the one that is built.
    /// </summary>
    public const string FireZonesAlarmButtonSchemaName = "ManualFireAlarmTablePattern";

    public OpsManualFireAlarmReport()
    {
        ConfigItem = new OpsManualFireAlarmConfig();
    }

    public static string ConfigPath { get; set; }

    public void Update()
    {
        ReportUpdater.UpdateReport<OpsManualFireAlarmReport, OpsManualFireAlarmTableUpdateCmd>(this);
    }
    public override string GetBaseFolder()
    {
        var path = CaeAddin.Studio?.Directories?.ProgramInstallation;
        // Guards against a null path, which the null-conditional chain yields when the studio, its
        // directories or the installation path is missing.
        Guard.ThrowIf.Variable.IsNull(path, nameof(path));
        // For example, an installation folder <install> gives
        // <install>/Report/ManualFireAlarmReport.
        path = OS.PathCombiner.Combine(path, "Report");
        path = OS.PathCombiner.Combine(path, "ManualFireAlarmReport");
        return path;
    }


    public override string GetSchemaName() => FireZonesAlarmButtonSchemaName;

    public override string GetConfigName() => ConfigPath;

    /// <summary>
    ///     Создаёт схему документа (DocSchema) по заданному списку сборок.
    /// </summary>
    /// <param name="assemblies">Список сборок, содержащих типы таблиц и полей отчёта.</param>
    /// <returns>Сконфигурированная схема <see cref="DocSchema" />.</returns>
    public static DocSchema CreateSchema(List<Assembly> assemblies)
    {
        var schema = DocSchema.Create(FireZonesAlarmButtonSchemaName);
        schema.Assemblies.AddRange(assemblies);
        schema.TableAttributes.Add(typeof(OpsManualFireAlarmTableAttribute));
        schema.FieldAttributes.Add(typeof(OpsManualFireAlarmTableFieldAttribute));
        schema.FieldAttributes.Add(typeof(SpecFieldAttribute));
        schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));

        // Pages are laid out through this item type, whose constructor fixes the page format and
        // the number of rows per page.
        schema.DocumentItemType = typeof(OpsManualFireAlarmTableDocumentItem);

        // Runs after all assemblies and attributes are registered, so the built schema includes
        // them.
        schema.BuildSchema();
        return schema;
    }

    #region Properties
    [PropertyOrder(300)]
    [Property(Text = CadToolwareLocalizationDictionary.ТипСортировки, Category = CadToolwareLocalizationDictionary.ТипСортировки)]
    public FireZoneSorterType SortingType
    {
        // Falls back to ByRoom when the config item is missing or of another type; in that case
        // the setter drops the value without storing it.
        get => (ConfigItem as OpsManualFireAlarmConfig)?.SortingType ?? FireZoneSorterType.ByRoom;
        set
        {
            if (ConfigItem is OpsManualFireAlarmConfig config)
            {
                config.SortingType = value;
            }
        }
    }
    #endregion
}
