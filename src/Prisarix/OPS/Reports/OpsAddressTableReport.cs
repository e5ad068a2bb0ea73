/*
 * Describes the address-table report. It locates the report's install folder, names its schema and
 * configuration, and builds the DocSchema that links record classes, field attributes and the
 * document item. The static ConfigPath is shared by every report instance and by
 * OpsAddressTableDocumentItem. Update hands refreshing to ReportUpdater along with the
 * address-table update command type.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.Project;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.Studio.DocCore;
using static Prisarix.OS;

namespace Prisarix.OPS.Reports;

public class OpsAddressTableReport : ReportDocument, IReportUpdater
{
    public const string AddressTableSchemaName = "AddressTablePattern";

    /// <summary>
    /// Static, so every instance and the document item see the last value assigned. It must be set
    /// before templates are resolved.
    /// </summary>
    public static string ConfigPath { get; set; }

    public override string GetBaseFolder()
    {
        // Gives <install folder>/Report/AddressTableReport.
        var root = CaeAddin.Studio.Directories.ProgramInstallation;
        root = PathCombiner.Combine(root, "Report");
        root = PathCombiner.Combine(root, "AddressTableReport");
        return root;
    }

    public override string GetSchemaName()
    {
        return AddressTableSchemaName;
    }

    public override string GetConfigName()
    {
        return OpsAddressTableReport.ConfigPath;
    }

    /// <summary>
    /// The table attribute and the field attributes are registered before BuildSchema, so building
    /// can find marked types in the given assemblies. Room fields marked with
    /// RoomExplFieldAttribute are accepted alongside address-table fields.
    /// </summary>
    public static DocSchema CreateSchema(List<Assembly> assemblies)
    {
        DocSchema schema = DocSchema.Create(AddressTableSchemaName);
        schema.Assemblies.AddRange(assemblies);
        schema.TableAttributes.Add(typeof(OpsAddressTableAttribute));
        schema.FieldAttributes.Add(typeof(OpsAddressTableFieldAttribute));
        schema.FieldAttributes.Add(typeof(RoomExplFieldAttribute));
        schema.DocumentItemType = typeof(OpsAddressTableDocumentItem);
        schema.BuildSchema();
        return schema;
    }

    public void Update()
    {
        // The generic arguments pick the report type and the command that refreshes it.
        ReportUpdater.UpdateReport<OpsAddressTableReport, AddIn.Reports.AddressTable.OpsAddressTableUpdateCmd>(this);
    }
}
