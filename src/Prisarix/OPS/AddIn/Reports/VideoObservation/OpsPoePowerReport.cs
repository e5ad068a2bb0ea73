/*
 * Defines the PoE report document, its table schemas, its page item and the command that fills it.
 * Update passes the report to ReportUpdater together with OpsPoePowerUpdateCmd. That command's
 * DoImpl loads a fresh net and keeps only controllers marked PoE. It then builds the document from
 * those records and the pattern and stores it on the report. The static ConfigPath is shared
 * state: GetConfigName returns it and the page item resolves template files beside it, so it has
 * to be assigned before either is used.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.CAE.Model.BoM.Spec;
using static Prisarix.CAE.Project.CaeAddin;
using Prisarix.CAE.Report;
using Prisarix.Data;
using Prisarix.OPS.Module.VideoObservation;
using Prisarix.Studio.Attributes;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using System.IO;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.OPS.AddIn.Reports.VideoObservation;

/// <summary>
///     Документ с отчетом.
/// </summary>
[Document (Name = "Отчет PoE", Text = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.Отчет_PoE,
           Category = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.Отчеты,
           Description = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.Отчет_PoE, Icon = Images.BomReport, IconSmall = Images.BomReport1, 
		   FileExt = new[] {"xml"}, FileName = "Отчет PoE.xml", 
           DefaultFolder = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.Отчет_PoE, Serializer = typeof (DocReportSerializer<OpsPoePowerReport>), Creator = typeof (DocReportCreator<OpsPoePowerReport>), 
           ViewTypes = new [] { typeof(DocReportView) }, DefaultDocumentApplications = new [] { Studio.ApplicationTypeEnum.Ops }, DefaultOrder = 1600)]
public class OpsPoePowerReport : ReportDocument, IReportUpdater
{
    public OpsPoePowerReport()
    {
    }

    /// <summary>
    ///     Имя схемы для таблицы отчета PoE.
    /// </summary>
    public const string PoeTableSchemaName = "PoeTablePattern";

    /// <summary>
    ///     Возвращает полный путь к папке плагина.
    /// </summary>
    public override string GetBaseFolder()
    {
        string directory = Prisarix.CAE.Project.CaeAddin.Studio.Directories.ProgramInstallation;
        directory = OS.PathCombiner.Combine (directory, "Report");
        directory = OS.PathCombiner.Combine (directory, "PoePowerReport");

        return directory;
    }

    /// <summary>
    ///     Возвращает имя схемы таблицы.
    /// </summary>
    /// <returns> Имя схемы.</returns>
    public override string GetSchemaName()
    {
        return PoeTableSchemaName;
    }

    /// <summary>
    ///     Имя файла настройки по умолчанию. 
    /// </summary>
    public override string GetConfigName()
    {
        // Shared static value returned as is; it is null until something assigns ConfigPath.
        return ConfigPath;
    }

    /// <summary>
    ///     Создает схемы для таблиц отчета PoE.
    /// </summary>
    public static DocSchema CreateSchema (List<Assembly> assemblies)
    {
		// The main schema carries PoeTableSchemaName, the same name GetSchemaName returns, and it
		// is the only one of the three schemas returned.
		var schema = DocSchema.Create(PoeTableSchemaName);
        schema.Assemblies.AddRange (assemblies);
        schema.TableAttributes.Add (typeof (OpsPoePowerTableAttribute));
		schema.FieldAttributes.Add (typeof (OpsPoePowerTableFieldAttribute));
        schema.FieldAttributes.Add (typeof (RoomExplFieldAttribute));
        schema.FieldAttributes.Add (typeof (SpecFieldAttribute));
        schema.FieldAttributes.Add (typeof(DataFieldPrimitiveAttribute));
        schema.DocumentItemType = typeof (OpsPoePowerTableDocumentItem);

        schema.BuildSchema();

        // Sub-device schema: same field attributes and item type as the main one, but its tables
        // are those tagged OpsPoeSubDevicePowerTableAttribute, and ChildProvider is cleared.
        var subSchema = DocSchema.Create("PoePowerSubDeviceSchema");
        subSchema.ChildProvider = null;
        subSchema.Assemblies.AddRange(assemblies);
        subSchema.TableAttributes.Add(typeof(OpsPoeSubDevicePowerTableAttribute));
        subSchema.FieldAttributes.Add(typeof(OpsPoePowerTableFieldAttribute));
        subSchema.FieldAttributes.Add(typeof(RoomExplFieldAttribute));
        subSchema.FieldAttributes.Add(typeof(SpecFieldAttribute));
        subSchema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
        subSchema.DocumentItemType = typeof(OpsPoePowerTableDocumentItem);

        subSchema.BuildSchema();

        // Summary schema, set up like the sub-device one but keyed to
        // OpsPoePowerSummaryTableAttribute; it is built here but not returned.
        var summarySchema = DocSchema.Create("PoePowerSummarySchema");
        summarySchema.ChildProvider = null;
        summarySchema.Assemblies.AddRange(assemblies);
        summarySchema.TableAttributes.Add(typeof(OpsPoePowerSummaryTableAttribute));
        summarySchema.FieldAttributes.Add(typeof(OpsPoePowerTableFieldAttribute));
        summarySchema.FieldAttributes.Add(typeof(RoomExplFieldAttribute));
        summarySchema.FieldAttributes.Add(typeof(SpecFieldAttribute));
        summarySchema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
        summarySchema.DocumentItemType = typeof(OpsPoePowerTableDocumentItem);

        summarySchema.BuildSchema();


        return schema;
    }

    /// <summary>
    ///     Путь к файлу-шаблону.
    /// </summary>
    public static string ConfigPath { get; set; }

    public void Update()
    {
	    // Only names the report and command types for the generic updater; the records are
	    // gathered in OpsPoePowerUpdateCmd.DoImpl.
	    ReportUpdater.UpdateReport<OpsPoePowerReport, OpsPoePowerUpdateCmd>(this);
    }
}

[ItemSerializable]
public sealed class OpsPoePowerTableDocumentItem : CaeWordCadPatternDocumentItem
{
    public OpsPoePowerTableDocumentItem()
    {
		PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
        PerStartPage = 25;
        PerNextPage = 27;
    }

    public override string GetDocTemplateFullPath(string fName)
    {
        // Templates are looked up in the folder of ConfigPath, made absolute. For example,
        // ConfigPath Report/PoePowerReport/poe.xml with fName t.docx gives the absolute form of
        // Report/PoePowerReport joined with t.docx. A null ConfigPath makes Path.GetFullPath throw
        // ArgumentNullException.
        string configPath = GetConfigPath();
        string configDirectory = Path.GetFullPath(Path.GetDirectoryName(configPath));

        return OS.PathCombiner.Combine(configDirectory, fName);
    }

    private string GetConfigPath()
    {
        return OpsPoePowerReport.ConfigPath;
    }
}

public sealed class OpsPoePowerUpdateCmd : DocReportCommand<OpsPoePowerReport>
{
	private readonly IAcadNetFactory _netFactory;

	public OpsPoePowerUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory) : base(caeApplication, messageBoxOutput, docReportSettings)
	{
		Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
		_netFactory = netFactory;
	}

	public override void DoImpl()
    {
		// Records are gathered first, then the pattern. The built document replaces Report as a
		// whole, and OnChange is raised afterwards so listeners see the new content.
		var records = GetRecords();
		var pattern = GetPattern();

		var buider = new DocBuilder();
		DocumentObject.Report = buider.BuildDocument(records, pattern, DocumentTypeName);
		DocumentObject.OnChange();
	}

	private List<OpsPoePowerRecord> GetRecords()
    {
		var result = new List<OpsPoePowerRecord>();

		// Each run creates and loads its own net before Nodes is read, so the records reflect the
		// net as it is at update time.
		var net = _netFactory.NewNet();
		net.Load();

		var controllers = GetControllerDevices(net);
        foreach (var contr in controllers)
        {
			// Controllers are filtered twice: GetControllerDevices requires IsPoeAvailable and
			// IsPoE on Db, and the record's own IsPoE must also be true. With no match the list is
			// empty and the document is built from no rows.
			var record = new OpsPoePowerRecord(contr);
            if (record.IsPoE)
            {
				result.Add(record);
            }
        }

        return result;
    }

	private IEnumerable<IOpsController> GetControllerDevices (IAcadNet net)
	{
		// OfType drops nodes that are not IOpsController; the query is lazy and runs during the
		// caller's foreach.
		return net.Nodes.OfType<IOpsController>().Where(c => c.Db.IsPoeAvailable && c.Db.IsPoE);
	}
}
