/*
 * Defines the video camera coverage table report: the document type, its single table schema and
 * the A4 page item that locates templates. Update passes the report to ReportUpdater with
 * OpsVideoObservationUpdateCmd. The static ConfigPath is shared by GetConfigName and by the page
 * item's template lookup, so it must be set before either runs.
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
using Prisarix.CAE;

namespace Prisarix.OPS.AddIn.Reports.VideoObservation;

/// <summary>
///     Документ с отчетом.
/// </summary>
[Document (Name = "Расчет видеонаблюдения", Text = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.Таблица_расчета_зон_обзора_видеокамер,
           Category = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.Отчеты,
           Description = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.Таблица_расчета_зон_обзора_видеокамер, Icon = Images.BomReport, IconSmall = Images.BomReport1, 
		   FileExt = new[] {"xml"}, FileName = "Таблица расчета зон обзора видеокамер.xml", 
           DefaultFolder = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary.Таблицы, Serializer = typeof (DocReportSerializer<OpsVideoObservationReport>), Creator = typeof (DocReportCreator<OpsVideoObservationReport>), 
           ViewTypes = new [] { typeof(DocReportView) }, DefaultDocumentApplications = new [] { Studio.ApplicationTypeEnum.Ops }, DefaultOrder = 1600)]
public sealed class OpsVideoObservationReport : ReportDocument, IReportUpdater
{
    public OpsVideoObservationReport()
    {
    }

    /// <summary>
    ///     Имя схемы для таблицы расчета зон обзора видеокамер.
    /// </summary>
    public const string SoundTableSchemaName = "VideoObservationTablePattern";

    /// <summary>
    ///     Возвращает полный путь к папке плагина.
    /// </summary>
    public override string GetBaseFolder()
    {
        string directory = Prisarix.CAE.Project.CaeAddin.Studio.Directories.ProgramInstallation;
        directory = OS.PathCombiner.Combine (directory, "Report");
        // The folder is the installation root followed by Report and then VideoObservationReport,
        // a sibling of the PoE report's folder.
        directory = OS.PathCombiner.Combine (directory, "VideoObservationReport");

        return directory;
    }

    /// <summary>
    ///     Возвращает имя схемы таблицы.
    /// </summary>
    /// <returns> Имя схемы.</returns>
    public override string GetSchemaName()
    {
        // SoundTableSchemaName holds the video observation schema name. CreateSchema uses the same
        // constant, so the name returned here is the one the built schema carries.
        return SoundTableSchemaName;
    }

    /// <summary>
    ///     Имя файла настройки по умолчанию. 
    /// </summary>
    public override string GetConfigName()
    {
        // Shared static value for every report instance; it is null until assigned.
        return ConfigPath;
    }

    /// <summary>
    ///     Создает схему для таблицы расчета зон обзора видеокамер.
    /// </summary>
    public static DocSchema CreateSchema (List<Assembly> assemblies)
    {
		// Builds one schema only. Its tables are those tagged OpsVideoObservationTableAttribute,
		// its columns come from the four field attribute types, and BuildSchema runs after every
		// addition.
		var schema = DocSchema.Create(SoundTableSchemaName);
        schema.Assemblies.AddRange(assemblies);
        schema.TableAttributes.Add(typeof(OpsVideoObservationTableAttribute));
        schema.FieldAttributes.Add(typeof(OpsVideoObservationTableFieldAttribute));
        schema.FieldAttributes.Add(typeof(RoomExplFieldAttribute));
        schema.FieldAttributes.Add(typeof(SpecFieldAttribute));
        schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
        schema.DocumentItemType = typeof(OpsVideoObservationTableDocumentItem);
		
        schema.BuildSchema();

        return schema;        
    }

    /// <summary>
    ///     Путь к файлу-шаблону.
    /// </summary>
    public static string ConfigPath { get; set; }

    public void Update()
    {
	    // Gathering the data is left to OpsVideoObservationUpdateCmd; this only names the report
	    // and command types for the generic updater.
	    ReportUpdater.UpdateReport<OpsVideoObservationReport, OpsVideoObservationUpdateCmd>(this);
    }
}

[ItemSerializable]
public sealed class OpsVideoObservationTableDocumentItem : CaeWordCadPatternDocumentItem
{
    public OpsVideoObservationTableDocumentItem()
    {
		PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
        // Start and next page values are 26 and 28, the same as the guard annunciator item and one
        // more each than the PoE item.
        PerStartPage = 26;
        PerNextPage = 28;
    }

    public override string GetDocTemplateFullPath(string fName)
    {
        string configPath = GetConfigPath();
        // The template file is looked up in the absolute form of ConfigPath's folder; a null
        // ConfigPath makes Path.GetFullPath throw ArgumentNullException.
        string configDirectory = Path.GetFullPath(Path.GetDirectoryName(configPath));

        return OS.PathCombiner.Combine(configDirectory, fName);
    }

    private string GetConfigPath()
    {
        return OpsVideoObservationReport.ConfigPath;
    }
}
