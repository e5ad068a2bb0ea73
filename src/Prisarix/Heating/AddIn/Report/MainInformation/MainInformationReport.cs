/*
 * Declares the main-information report document and the schema that describes its table.
 * GetBaseFolder resolves a folder under the program installation, and the in-document creator
 * reads its template from there. CreateSchema builds a schema named by TableSchemaName and
 * registers this feature's table, field and item types. GetSchemaName returns that same constant,
 * so the document always names the schema that CreateSchema builds.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.DocCore;
using System;
using System.Collections.Generic;
using System.Reflection;
using static Prisarix.OS;
using Prisarix.CAE.Report._Common;

namespace Prisarix.Heating.AddIn.Report.MainInformation;

[Document(
	Name = "MainInformationReport",
	Text = HtAddinLocalizationDictionary.ОсновныеПоказателиПоЧертежамОтопленияИВентиляции,
	Category = StudioCoreLocalizationDictionary.Отчеты,
	Description = HtAddinLocalizationDictionary.ОсновныеПоказателиПоЧертежамОтопленияИВентиляции,
	Icon = Images.docReport,
	IconSmall = Images.docReportSmall,
	FileExt = new string[] { "xml" },
	FileName = "MainInformationReport.xml",
	DefaultFolder = HtAddinLocalizationDictionary.ОсновныеПоказатели,
	Serializer = typeof(DocReportSerializer<MainInformationReport>),
	Creator = typeof(DocReportCreator<MainInformationReport>),
	ViewTypes = new Type[] { typeof(DocReportView) },
	DefaultOrder = 510,
	DefaultDocumentApplications = new ApplicationTypeEnum[] { ApplicationTypeEnum.Wire })]
public sealed class MainInformationReport : ReportDocument, ICustomUpdateForTests
{
	// Both CreateSchema and GetSchemaName read this constant, so a single edit here changes both
	// together.
	public const string TableSchemaName = "MainInformationPattern";

	#region Methods

	public override string GetBaseFolder()
	{
		var baseFolder = CAE.Project.CaeAddin.Studio.Directories.ProgramInstallation;
		// For an installation folder X, PathCombiner gives X joined with Report and then
		// MainInformationReport.
		baseFolder = PathCombiner.Combine(baseFolder, "Report", "MainInformationReport");
		return baseFolder;
	}

	public static DocSchema CreateSchema(List<Assembly> assemblies)
	{
		var schema = DocSchema.Create(TableSchemaName);
		schema.Assemblies.AddRange(assemblies);
		schema.TableAttributes.Add(typeof(MainInformationTableAttribute));
		schema.FieldAttributes.Add(typeof(MainInformationTableFieldAttribute));
		schema.DocumentItemType = typeof(MainInformationDocumentItem);
		schema.BuildSchema();
		return schema;
	}
	public override string GetSchemaName()
	{
		return TableSchemaName;
	}

	public override string GetConfigName()
	{
		return ConfigPath;
	}
	#endregion

	#region ICustomUpdateForTests
	// The property is static, so one value serves every report instance, and GetConfigName returns
	// null until something sets it.
	public static string ConfigPath { get; set; }
	#endregion
}
