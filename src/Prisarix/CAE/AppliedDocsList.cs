/*
 * Declares the register of referenced and attached documents as a report document, registered
 * through its Document attribute with an XML report serializer, creator and view. The instance
 * overrides tell the report base where its files live and which schema and config to use, while
 * the static CreateSchema builds that same named schema from the given assemblies.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report.AppliedDocsList;
using Prisarix.CAE.Report._Common;
using static Prisarix.OS;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using DocCore = Prisarix.Studio.DocCore;
using Prisarix.Studio.Core.Localization;

namespace Prisarix.CAE
{
	/// <summary>
	/// Ведомость ссылочных и прилагаемых документов	
	/// </summary>
	[NotForAutoTest]
	[Document(Name = "Ведомость ссылочных и прилагаемых документов",
		Text = PlatformLocalizationDictionary.AppliedDocuments_List,
		Category = StudioCoreLocalizationDictionary.ТипДокумента,
		Icon = Images.List,
		IconSmall = Images.List16,
		Description = CaeProjectLocalizationDictionary.ВедомостьСсылочныхИПрилагаемыхДокументов_,
		FileName = "Document register.xml",
		FileExt = new[] {"xml"},
		DefaultFolder = CaeProjectLocalizationDictionary.ВедомостьСсылочныхИПрилагаемыхДокументов,
		Serializer = typeof(DocReportSerializer<AppliedDocsList>),
		Creator = typeof(DocReportCreator<AppliedDocsList>),
		ViewTypes = new[] { typeof(DocReportView) },
		IsAutoLoad = true,
		DefaultDocumentApplications = new[]
			{
				ApplicationTypeEnum.Graphic,
				ApplicationTypeEnum.Word,
				ApplicationTypeEnum.Excel
			},
		DefaultOrder = 400
		)]
	public class AppliedDocsList : ReportDocument
	{
		// Static and shared by every instance; GetConfigName returns it unchanged, so it stays
		// null until something assigns it.
		public static string ConfigPath { get; set; }

		public const string AppliedDocsListSchemaName = "AppliedDocsListPattern";

		// Each Combine call appends one segment, giving the installation folder followed by Report
		// and then DocRegister.
		public override string GetBaseFolder()
		{
			var folder = Project.CaeAddin.Studio.Directories.ProgramInstallation;
			folder = PathCombiner.Combine(folder, "Report");
			folder = PathCombiner.Combine(folder, "DocRegister");
			return folder;
		}

		public override string GetSchemaName()
		{
			return AppliedDocsListSchemaName;
		}

		public override string GetConfigName()
		{
			return ConfigPath;
		}

		public static DocCore.DocSchema CreateSchema(List<Assembly> assemblies)
		{			
			// The schema is created under the same name that GetSchemaName returns, so the static
			// builder and the instances refer to one schema.
			DocCore.DocSchema schema = DocCore.DocSchema.Create(AppliedDocsListSchemaName);
			schema.Assemblies.AddRange(assemblies);

			schema.TableAttributes.Add(typeof(AppliedDocsListTableAttribute));
			schema.FieldAttributes.Add(typeof(AppliedDocsListFieldAttribute));
			schema.DocumentItemType = typeof(AppliedDocsListPatternDocumentItem);
			// The assemblies, the table and field attribute types and the item type are all set
			// before this call, and the built schema is then returned.
			schema.BuildSchema();
			return schema;
		}
	}
}
