/*
 * Registers the light calculation results report with the studio as an Electrica document that is
 * saved as XML and shown in DocReportView. Its one option, ShownModes, holds no state of its own
 * and passes through to an ElLightCalcReportConfigItem, which the constructor creates. Templates
 * live under Report\LightCalcReport in the installation folder, and GetConfigName returns the
 * static ConfigPath, which ElLightCalcReportPatternDocumentItem also reads to resolve template
 * files. CreateSchema registers the report schema and a second lighting record schema. Update
 * hands regeneration to ElLightCalcReportUpdateCommand through ReportUpdater.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using static Prisarix.CAE.Report._Common.PropertyVisible.PropertyVisible;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Electrica.AddIn.Reports.LightReport;
using Prisarix.Electrica.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using Prisarix.CAE.Report._Common.PropertyVisible;

namespace Prisarix.Electrica.Reports.LightReport
{
	/// <summary>
	/// Light calculation results report.
	/// </summary>
	[Document(Name = @"Результаты расчета освещенности",
		Text = CaeProjectLocalizationDictionary.DescriptionIlluminationCalculation,
		Category = Studio.Localization.StudioKitLocalizationDictionary.Report,
		Icon = AddIn.Images.CalcLightRep,
		IconSmall = AddIn.Images.CalcLightRep16,
		Description = ElectricaAddInLocalizationDictionary.РезультатыРасчетаОсвещенности,
		FileExt = new[] { @"xml" },
		FileName = @"light calc document.xml",
		DefaultFolder = ElectricaAddInLocalizationDictionary.РасчетОсвещенности,
		Serializer = typeof(DocReportSerializer<ElLightCalcReport>),
		Creator = typeof(DocReportCreator<ElLightCalcReport>),
		ViewTypes = new[] { typeof(CAE.Report.DocReportView) },
		IsAutoLoad = true,
		DefaultDocumentApplications = new[] { ApplicationTypeEnum.Electrica },
		DefaultOrder = 600)]
	public sealed class ElLightCalcReport : ReportDocument, IReportUpdater
	{
		// The schema name is spelled "Repor"; it is the key saved patterns are matched on, so
		// changing it breaks that link.
		private const string ElLightCalcReportSchemaName = "ElLightCalcReporPattern";

		public ElLightCalcReport()
		{
			// ShownModes reads and writes only through this item, so it is created here before any
			// option can be used.
			ConfigItem = new ElLightCalcReportConfigItem();
		}

		// Throws if ConfigItem has been replaced by another type.
		private ElLightCalcReportConfigItem LightCalcConfigItem
		{
			get
			{
				return ConfigItem as ElLightCalcReportConfigItem
					   ?? throw new InvalidOperationException("ConfigItem is not ElLightCalcReportConfigItem");
			}
		}

		// Its visibility is governed by the same filter as the stamp data.
		[PropertyOrder(310)]
		[DynamicPropertyFilter(typeof(ReportDocumentStampDataIsVisible))]
		[Property(Text = ElectricaAddInLocalizationDictionary.ShowLightingModes,
			Description = ElectricaAddInLocalizationDictionary.ShowLightingModesDescription,
			Category = CaeProjectLocalizationDictionary.CabelDescription,
			EditorType = typeof(FlagedEnumEditor))]
		public ElLightReportModes ShownModes
		{
			// The value lives on the config item, not on the report.
			get => LightCalcConfigItem.ShownModes;
			set => LightCalcConfigItem.ShownModes = value;
		}

		public override string GetBaseFolder()
		{
			// With installation folder X, the result is X combined first with Report and then with
			// LightCalcReport.
			var path = CaeAddin.Studio.Directories.ProgramInstallation;
			path = OS.PathCombiner.Combine(path, @"Report");
			path = OS.PathCombiner.Combine(path, @"LightCalcReport");
			return path;
		}

		public override string GetSchemaName()
		{
			return ElLightCalcReportSchemaName;
		}

		public override string GetConfigName()
		{
			// Returns the static ConfigPath, so every instance reports the same config name; it is
			// null until something assigns it.
			return ConfigPath;
		}

		// Builds two schemas. The lighting record schema is built for its side effects and not
		// returned, so its attributes and child provider must be set before its BuildSchema call.
		public static DocSchema CreateSchema(List<Assembly> assemblies)
		{
			// Fails fast on null before any schema is created.
			ThrowIf.Argument.IsNull(assemblies, nameof(assemblies));

			// The name comes from the same constant that GetSchemaName returns, which ties this
			// report to its schema.
			var schema = DocSchema.Create(ElLightCalcReportSchemaName);
			schema.Assemblies.AddRange(assemblies);

			schema.TableAttributes.Add(typeof(ElLightCalcReportTableAttribute));
			// RoomExplFieldAttribute is registered in both schemas, so room fields are found in
			// the report tables and in the lighting records.
			schema.FieldAttributes.Add(typeof(RoomExplFieldAttribute));

			schema.DocumentItemType = typeof(ElLightCalcReportPatternDocumentItem);

			// The main schema is complete before the lighting schema starts; the two share only
			// the assembly list.
			schema.BuildSchema();

			var lightingSchema = DocSchema.Create("ElLightingRecordPattern");
			lightingSchema.Assemblies.AddRange(assemblies);

			lightingSchema.ChildProvider = new LightingRoomChildProvider();
			lightingSchema.TableAttributes.Add(typeof(ElLightingTableAttribute));
			lightingSchema.FieldAttributes.Add(typeof(RoomExplFieldAttribute));
			lightingSchema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
			lightingSchema.FieldAttributes.Add(typeof(DataFieldParentAttribute));
			lightingSchema.FieldAttributes.Add(typeof(SpecFieldAttribute));
			// The plain PatternDocumentItem is used here, so the ConfigPath-based template lookup
			// of ElLightCalcReportPatternDocumentItem does not apply to lighting records.
			lightingSchema.DocumentItemType = typeof(PatternDocumentItem);

			lightingSchema.BuildSchema();

			// Only the main schema is returned; the caller gets no reference to lightingSchema.
			return schema;
		}

		// Nothing in this class assigns it; GetDocTemplateFullPath in the pattern item passes it
		// to Path.GetDirectoryName, so it must be set before templates are resolved.
		public static string ConfigPath { get; [UsedImplicitly] set; }

		public void Update()
		{
			// The work is done in ElLightCalcReportUpdateCommand; this report is passed as the
			// target.
			ReportUpdater.UpdateReport<ElLightCalcReport, ElLightCalcReportUpdateCommand>(this);
		}
	}
}
