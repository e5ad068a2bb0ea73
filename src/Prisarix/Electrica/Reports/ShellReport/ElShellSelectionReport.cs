/*
 * Registers the equipment selection table with the studio as an Electrica report document. It
 * derives from ElShellReportBase and is built like ElShellReport, differing only in schema name,
 * template folder, static config path and document item type. CreateSchema builds its schema from
 * the shell report table and field attributes. Update regenerates it through the shared generic
 * shell update command.
 */
using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.Data;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Electrica.AddIn.Reports.ShellReport;
using Prisarix.Electrica.Localization;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Solution;

namespace Prisarix.Electrica.Reports.ShellReport
{
	/// <summary>
	/// Equipment selection table: same structure as the shell report, but with its own schema,
	/// folder and config path.
	/// </summary>
	[Document(Name = @"Таблица выбора оборудования",
		Text = CaeProjectLocalizationDictionary.EquipmentSelectionTable,
		Category = Studio.Localization.StudioKitLocalizationDictionary.Report,
		Icon = AddIn.Images.CalcLightRep,
		IconSmall = AddIn.Images.CalcLightRep16,
		Description = ElectricaAddInLocalizationDictionary.ТаблицаВыбораОборудования,
		FileExt = new[] { @"xml" },
		FileName = @"equip selection document.xml",
		DefaultFolder = ElectricaAddInLocalizationDictionary.ТаблицаВыбораОборудования,
		Serializer = typeof(DocReportSerializer<ElShellSelectionReport>),
		Creator = typeof(DocReportCreator<ElShellSelectionReport>),
		ViewTypes = new[] { typeof(CAE.Report.DocReportView) },
		IsAutoLoad = true,
		DefaultDocumentApplications = new[] { Studio.ApplicationTypeEnum.Electrica },
		DefaultOrder = 800)]
	public class ElShellSelectionReport : ElShellReportBase, IReportUpdater
	{
		// Used by both CreateSchema and GetSchemaName, so the report and its schema stay linked by
		// the same name.
		public const string ElShellSelectionReportSchemaName = "ElShellSelectionReportPattern";

		public override string GetBaseFolder()
		{
			// With installation folder X, the result is X combined with Report and then
			// ShellSelectionReport, separate from ElShellReport's folder.
			var path = CaeAddin.Studio.Directories.ProgramInstallation;
			path = PathCombiner.Combine(path, @"Report");
			path = PathCombiner.Combine(path, @"ShellSelectionReport");
			return path;
		}

		public override string GetConfigName()
		{
			// Static, so every selection report returns the same value; it is null until assigned.
			return ConfigPath;
		}

		// Static and set from outside; ElShellSelectionReportPatternDocumentItem resolves its
		// templates from it.
		public static string ConfigPath { get; [UsedImplicitly] set; }

		public override string GetSchemaName()
		{
			return ElShellSelectionReportSchemaName;
		}

		// Builds a schema with the shell report attributes but
		// ElShellSelectionReportPatternDocumentItem as the document item type.
		public static DocSchema CreateSchema(List<Assembly> assemblies)
		{
			var schema = DocSchema.Create(ElShellSelectionReportSchemaName);
			schema.Assemblies.AddRange(assemblies);

			// These are the attributes ElShellReport registers, so both schemas find the same
			// tables and fields.
			schema.TableAttributes.Add(typeof(ElShellReportTableAttribute));
			schema.FieldAttributes.Add(typeof(ElShellReportFieldAttribute));
			schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
			schema.FieldAttributes.Add(typeof(DataFieldParentAttribute));

			schema.DocumentItemType = typeof(ElShellSelectionReportPatternDocumentItem);

			// BuildSchema runs only after all attribute types are registered, because it uses them
			// to find tables and fields.
			schema.BuildSchema();
			return schema;
		}

		public void Update()
		{
			// The generic command is closed over ElShellSelectionReport, so the shared shell
			// update logic acts on this report type rather than on ElShellReport.
			ReportUpdater.UpdateReport<ElShellSelectionReport, ElShellReportUpdateCommand<ElShellSelectionReport>>(this);
		}
	}
}
