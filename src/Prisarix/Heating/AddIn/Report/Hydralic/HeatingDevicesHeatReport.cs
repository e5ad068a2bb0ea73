/*
 * Declares the heating-device heat report document and the document item that lays out its pages.
 * CreateSchema registers the table and field attribute types that mark row classes such as
 * HeatingDevicesHeatRecord, sets the document item type and then builds the schema. Template
 * lookup and the config name both rely on the static ConfigPath, which must be set before
 * templates are resolved.
 */
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.Data;
using Prisarix.Heating.AddIn.Localization;
using static Prisarix.OS;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Prisarix.Heating.AddIn.Report.Hydralic
{
	[ItemSerializable]
	internal class HeatingDevicesHeatDocumentItem : CaeWordCadPatternDocumentItem
	{
		public HeatingDevicesHeatDocumentItem()
		{
			// These page settings use the same values as HeatingRingHydralicDocumentItem.
			PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
			PerStartPage = 26;
			PerNextPage = 28;
		}

		public override string GetDocTemplateFullPath(string fName)
		{
			// Template names resolve against the folder of ConfigPath. If ConfigPath is null,
			// GetDirectoryName returns null and GetFullPath throws ArgumentNullException.
			string folder = Path.GetFullPath(Path.GetDirectoryName(GetConfigPath()));
			return PathCombiner.Combine(folder, fName);
		}

		/// <summary>
		/// A derived item can override this to resolve templates from another path.
		/// </summary>
		protected virtual string GetConfigPath()
		{
			return HeatingDevicesHeatReport.ConfigPath;
		}
	}

	[Document(Name = "HeatingDevicesHeatReport", Text = HtAddinLocalizationDictionary.ВедомостьТепловогоРасчетаПриборовОтопления, Category = HtAddinLocalizationDictionary.ТепловойРасчет, Description = HtAddinLocalizationDictionary.ВедомостьТепловогоРасчетаПриборовОтопления, Icon = Prisarix.Heating.AddIn.Images.ИконкаТехнологии, IconSmall = Prisarix.Heating.AddIn.Images.ИконкаТехнологииМалая, FileExt = new[] { "xml" }, FileName = "HeatingDevicesHeatReport.xml", DefaultFolder = HtAddinLocalizationDictionary.ТепловойРасчетПриборовОтопления, Serializer = typeof(DocReportSerializer<HeatingDevicesHeatReport>), Creator = typeof(DocReportCreator<HeatingDevicesHeatReport>), ViewTypes = new[] { typeof(DocReportView) }, DefaultDocumentApplications = new[] { ApplicationTypeEnum.Studio }, DefaultOrder = 500)]
	public class HeatingDevicesHeatReport : ReportDocument, ICustomUpdateForTests
	{
		public override string GetBaseFolder()
		{
			string folder = CaeAddin.Studio.Directories.ProgramInstallation;
			// Resolves to Report, then HeatReport, under the program installation directory.
			folder = PathCombiner.Combine(folder, "Report", "HeatReport");
			return folder;
		}

		public const string TableSchemaName = "HeatingDevicesHeatPattern";

		public static DocSchema CreateSchema(List<Assembly> assemblies)
		{
			// All attribute types and the document item type are registered first, and BuildSchema
			// is called last.
			var schema = DocSchema.Create(TableSchemaName);
			schema.Assemblies.AddRange(assemblies);
			schema.TableAttributes.Add(typeof(HeatingDevicesHeatTableAttribute));
			schema.FieldAttributes.Add(typeof(HeatingDevicesHeatTableFieldAttribute));
			schema.FieldAttributes.Add(typeof(SpecFieldAttribute));
			schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
			schema.DocumentItemType = typeof(HeatingDevicesHeatDocumentItem);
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

		// Shared by every instance and by the document item; nothing in this class assigns it.
		public static string ConfigPath { get; set; }
	}
}
