/*
 * Cable register report document. It keeps its user-editable options in a CableRegisterConfigItem
 * created by the constructor, and each option property reads and writes straight through to that
 * object. The base folder, schema name and static ConfigPath tell the report framework where the
 * pattern lives. CreateSchema builds a DocSchema from the given assemblies, using the cable
 * register table and field attributes and CableRegisterPatternDocumentItem. Update passes this
 * instance to ReportUpdater together with the ElCabelRegisterUpdateCmd command type.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Electrica.AddIn.Reports.CabelReport;
using Prisarix.Electrica.AddIn.Reports.LightReport;
using Prisarix.Electrica.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using DbWireCanals = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.Electrica.Reports
{
	public sealed class ElCableRegisterReport : ReportDocument, IReportUpdater, IElCableRegisterReport
	{
		/// <summary>
		/// The same name goes to DocSchema.Create in CreateSchema and is returned by GetSchemaName,
		/// so the two stay paired.
		/// </summary>
		public const string CableRegisterSchemaName = "CableRegisterPattern";


		public ElCableRegisterReport()
		{
			// Every option property below depends on ConfigItem being this concrete type.
			ConfigItem = new CableRegisterConfigItem();
		}

		/// <summary>
		/// If ConfigItem is null or of another type, every option property throws
		/// NullReferenceException instead of returning a default.
		/// </summary>
		private CableRegisterConfigItem CableRegConfigItem => ConfigItem as CableRegisterConfigItem ?? throw new System.NullReferenceException();

		/// <summary>
		/// These properties hold no state of their own. Each one forwards to the config member of
		/// the same name; ShowControCables maps to ShowControlCables. PropertyOrder values 310 to
		/// 321 set their order in the property page.
		/// </summary>
		[PropertyOrder(310)]
		[Property(Text = ElectricaCoreLocalizationDictionary.ShowSupplyPowerCables, Description = ElectricaCoreLocalizationDictionary.ShowSupplyPowerCables, Category = CaeProjectLocalizationDictionary.CabelDescription)]
		public bool ShowSupplyAndPowerCables
		{
			get { return CableRegConfigItem.ShowSupplyAndPowerCables; }
			set { CableRegConfigItem.ShowSupplyAndPowerCables = value; }
		}

		[PropertyOrder(311)]
		[Property(Text = ElectricaCoreLocalizationDictionary.ShowCablesWithGroup, Description = ElectricaCoreLocalizationDictionary.ShowCablesWithGroup, Category = CaeProjectLocalizationDictionary.CabelDescription)]
		public bool ShowGroupCables
		{
			get { return CableRegConfigItem.ShowGroupCables; }
			set { CableRegConfigItem.ShowGroupCables = value; }
		}

		[PropertyOrder(312)]
		[Property(Text = ElectricaCoreLocalizationDictionary.GroupAllRegions, Description = ElectricaCoreLocalizationDictionary.GroupAllRegions, Category = CaeProjectLocalizationDictionary.CabelDescription)]
		[DynamicPropertyFilter(typeof(ShowGroupAllRegions))]
		public bool GroupAllRegions
		{
			get { return CableRegConfigItem.GroupAllRegions; }
			set { CableRegConfigItem.GroupAllRegions = value; }
		}

		[PropertyOrder(313)]
		[Property(Text = ElectricaCoreLocalizationDictionary.ShowControlCables,
			Description = ElectricaCoreLocalizationDictionary.ShowControlCables,
			Category = CaeProjectLocalizationDictionary.CabelDescription)]
		public bool ShowControCables
		{
			get { return CableRegConfigItem.ShowControlCables; }
			set { CableRegConfigItem.ShowControlCables = value; }
		}


		[PropertyOrder(320)]
		[Property(Text = ElectricaCoreLocalizationDictionary.ShowCableSupports,
			Description = ElectricaCoreLocalizationDictionary.ShowCableSupportsDescription,
			Category = CaeProjectLocalizationDictionary.CabelDescription,
			EditorType = typeof(FlagedEnumEditor))]
		public DbWireCanals.ScsCanalTypeFlaggedEnum ShowCableSupports
		{
			get { return CableRegConfigItem.ShowCableSupports; }
			set { CableRegConfigItem.ShowCableSupports = value; }
		}

		[PropertyOrder(321)]
		[Property(Text = ElectricaCoreLocalizationDictionary.AggregateSameCabelSupports,
			Description = ElectricaCoreLocalizationDictionary.ShowCableSupportsDescription,
			Category = CaeProjectLocalizationDictionary.CabelDescription)]
		public bool AggregateSameCabelSupports
		{
			get { return CableRegConfigItem.AggregateSameCabelSupports; }
			set { CableRegConfigItem.AggregateSameCabelSupports = value; }
		}

		/// <summary>
		/// Builds the Report and then CabelReport subfolder path under the program installation
		/// directory.
		/// </summary>
		public override string GetBaseFolder()
		{
			var path = CaeAddin.Studio.Directories.ProgramInstallation;
			path = PathCombiner.Combine(path, @"Report");
			path = PathCombiner.Combine(path, @"CabelReport");
			return path;
		}

		public override string GetSchemaName()
		{
			return CableRegisterSchemaName;
		}

		public override string GetConfigName()
		{
			return ConfigPath;
		}

		/// <summary>
		/// Static, so every instance shares it, and CableRegisterPatternDocumentItem also resolves
		/// its templates from it. No code here assigns it; UsedImplicitly marks the setter as
		/// reached indirectly.
		/// </summary>
		public static string ConfigPath { get; [UsedImplicitly] set; }

		public static DocSchema CreateSchema(List<Assembly> assemblies)
		{
			// The schema is named CableRegisterPatternSchema's constant so it matches
			// GetSchemaName.
			var schema = DocSchema.Create(CableRegisterSchemaName);
			schema.Assemblies.AddRange(assemblies);

			// One table attribute and four field attribute types are registered. They, the
			// assemblies and the document item type must all be set before BuildSchema runs at the
			// end.
			schema.TableAttributes.Add(typeof(CableRegisterTableAttribute));
			schema.FieldAttributes.Add(typeof(CableRegisterFieldAttribute));
			schema.FieldAttributes.Add(typeof(NoteFieldAttribute));
			schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
			schema.FieldAttributes.Add(typeof(DataFieldParentAttribute));

			schema.DocumentItemType = typeof(CableRegisterPatternDocumentItem);

			schema.BuildSchema();
			return schema;
		}

		public void Update()
		{
			// Both type arguments are fixed here, so the updater receives this report together
			// with its cable register update command type.
			ReportUpdater.UpdateReport<ElCableRegisterReport, ElCabelRegisterUpdateCmd>(this);
		}
	}
}
