/*
 * Registers the short-circuit calculation report as a studio document type saved as XML, and
 * describes its schema. CreateSchema builds a schema under SchemaName from the given assemblies,
 * registers the table and field attribute types plus the pattern item type, and then builds it.
 * Update hands the report to ReportUpdater, with ElShortCircuitCurrentUpdateCmd as the command
 * that regenerates its contents.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Electrica.AddIn.Properties;
using Prisarix.Electrica.Module.ResistancePaths;
using Prisarix.Platform.Licensing;
using Prisarix.SCS;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Localization;
using Prisarix.Utils.IO;

namespace Prisarix.Electrica.AddIn.Reports.ShortCircuitCurrentReport
{
	[Document(
		Name = "Расчет ТКЗ",
		Text = CaeProjectLocalizationDictionary.ШаблонРасчетаТКЗ,
		Category = StudioKitLocalizationDictionary.ForDocuments,
		Description = CaeProjectLocalizationDictionary.ШаблонРасчетаТКЗ,
		Icon = Images.ShortCircuitRep,
		IconSmall = Images.ShortCircuitRep16,
		FileExt = new[] { "xml" },
		FileName = "Short circuit current.xml",
		DefaultFolder = CaeProjectLocalizationDictionary.ШаблонРасчетаТКЗ,
		Serializer = typeof(DocReportSerializer<ElShortCircuitCurrentReport>),
		Creator = typeof(DocReportCreator<ElShortCircuitCurrentReport>),
		ViewTypes = new[] { typeof(DocReportView) },
		IsAutoLoad = true,
		DefaultDocumentApplications = new[] { Studio.ApplicationTypeEnum.Electrica },
		DefaultOrder = 900)]
	public sealed class ElShortCircuitCurrentReport : ReportDocument, IReportUpdater
	{
		// The same name is returned by GetSchemaName and passed to DocSchema.Create, which keeps
		// the two in step.
		private const string SchemaName = "ShortCircuitPattern";

		public override string GetSchemaName() => SchemaName;

		// Static, so one config path is shared by every instance; GetConfigName returns it
		// unchanged, including null until it is assigned.
		public static string ConfigPath { get; set; }

		public override string GetConfigName() => ConfigPath;

		public static DocSchema CreateSchema([NotNull] List<Assembly> assemblies)
		{
			var result = DocSchema.Create(SchemaName);
			result.Assemblies.AddRange(assemblies);
			result.TableAttributes.Add(typeof(ElShortCircuitCurrentTableAttribute));
			result.FieldAttributes.Add(typeof(ElShortCircuitCurrentFieldAttribute));
			result.FieldAttributes.Add(typeof(NoteFieldAttribute));
			result.FieldAttributes.Add(typeof(Data.DataFieldPrimitiveAttribute));
			result.FieldAttributes.Add(typeof(Data.DataFieldParentAttribute));
			result.DocumentItemType = typeof(ElShortCircuitCurrentPatternDocumentItem);
			// BuildSchema runs only after every attribute type and the item type have been
			// registered.
			result.BuildSchema();
			return result;
		}

		public void Update()
		{
			ReportUpdater.UpdateReport<ElShortCircuitCurrentReport, ElShortCircuitCurrentUpdateCmd>(this);
		}
	}
}
