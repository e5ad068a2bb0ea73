/*
 * Defines the fire zone report document. It owns an OpsNotifierFireZoneConfig, exposes the sorting
 * choice stored there, and builds the DocSchema that ties the table and field attributes to the
 * document item type. The static ConfigPath is shared with OpsNotifierFireZoneTableDocumentItem,
 * which resolves templates from the same folder, so it must be set before templates are looked up.
 * Update hands the report to ReportUpdater together with the table update command.
 */
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.Studio.DocCore;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Guard;
using static Prisarix.OS;
using PropertyOrderAttribute = Prisarix.Reflection.PropertyOrderAttribute;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;


namespace Prisarix.OPS.AddIn.Reports.NotifierFireZoneReport
{
#pragma warning disable RS0016
	public sealed class OpsNotifierFireZoneReport : Prisarix.CAE.ReportDocument, IReportUpdater
	{
		public const string FireZonesAlarmButtonSchemaName = "NotifierFireZoneTablePattern";
		public OpsNotifierFireZoneReport()
		{
			// SortingType reads and writes through this object, so if ConfigItem is replaced with
			// another type, reads fall back to ByRoom and writes are ignored.
			ConfigItem = new OpsNotifierFireZoneConfig();
		}

		public static string ConfigPath { get; set; }

		public void Update()
		{
			ReportUpdater.UpdateReport<OpsNotifierFireZoneReport, OpsNotifierFireZoneTableUpdateCmd>(this);
		}

		public override string GetBaseFolder()
		{
			var path = CaeAddin.Studio?.Directories?.ProgramInstallation;
			// Throws when the studio, its directories or the installation path is missing, instead
			// of combining a null path.
			ThrowIf.Variable.IsNull(path, nameof(path));

			path = PathCombiner.Combine(path, "Report");
			path = PathCombiner.Combine(path, "NotifierFireZoneReport");

			return path;
		}

		public override string GetSchemaName() => FireZonesAlarmButtonSchemaName;

		public override string GetConfigName() => ConfigPath;

		public static DocSchema CreateSchema(List<Assembly> assemblies)
		{
			var result = DocSchema.Create(FireZonesAlarmButtonSchemaName);
			result.Assemblies.AddRange(assemblies);
			result.TableAttributes.Add(typeof(OpsNotifierFireZoneTableAttribute));
			result.FieldAttributes.Add(typeof(OpsNotifierFireZoneTableFieldAttribute));
			result.FieldAttributes.Add(typeof(Prisarix.CAE.Model.BoM.Spec.SpecFieldAttribute));
			result.FieldAttributes.Add(typeof(Prisarix.Data.DataFieldPrimitiveAttribute));
			result.DocumentItemType = typeof(OpsNotifierFireZoneTableDocumentItem);
			// Built only after every attribute and the item type are registered.
			result.BuildSchema();
			return result;
		}

		[PropertyOrder(300)]
		[Property(Text = Prisarix.Acad.Localization.CadToolwareLocalizationDictionary.ПорядокСортировки,
				 Category = Prisarix.Acad.Localization.CadToolwareLocalizationDictionary.ПорядокСортировки)]
		public NotifierFireZoneSorterType SortingType
		{
			get => (ConfigItem as OpsNotifierFireZoneConfig)?.SortingType ?? NotifierFireZoneSorterType.ByRoom;
			set
			{
				if (ConfigItem is OpsNotifierFireZoneConfig config)
				{
					config.SortingType = value;
				}
			}
		}

	}
#pragma warning restore RS0016
}
