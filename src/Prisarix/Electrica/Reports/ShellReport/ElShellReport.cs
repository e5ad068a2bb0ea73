/*
 * Shell report document. Its base folder is the Report and ShellReport subfolder path under the
 * program installation directory. Its static ConfigPath is also read by
 * ElShellReportPatternDocumentItem.GetPath, so template and drawing paths follow that value.
 * CreateSchema registers the shell report table attribute and three field attribute types, sets
 * ElShellReportPatternDocumentItem as the document item type, and builds the schema last. Update
 * hands the report to ReportUpdater with ElShellReportUpdateCommand closed over ElShellReport.
 */
using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.Data;
using Prisarix.Electrica.AddIn.Reports.ShellReport;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Solution;

namespace Prisarix.Electrica.Reports.ShellReport
{
	public class ElShellReport : ElShellReportBase, IReportUpdater
	{
		public const string ElShellReportSchemaName = "ElShellReportPattern";

		public override string GetBaseFolder()
		{
			var path = CaeAddin.Studio.Directories.ProgramInstallation;
			path = PathCombiner.Combine(path, @"Report");
			path = PathCombiner.Combine(path, @"ShellReport");
			return path;
		}

		public override string GetConfigName()
		{
			return ConfigPath;
		}

		/// <summary>
		/// Static and shared by all instances; no code here assigns it, and UsedImplicitly marks
		/// the setter as reached indirectly.
		/// </summary>
		public static string ConfigPath { get; [UsedImplicitly] set; }

		public override string GetSchemaName()
		{
			return ElShellReportSchemaName;
		}

		public static DocSchema CreateSchema(List<Assembly> assemblies)
		{
			var schema = DocSchema.Create(ElShellReportSchemaName);
			schema.Assemblies.AddRange(assemblies);

			schema.TableAttributes.Add(typeof(ElShellReportTableAttribute));
			schema.FieldAttributes.Add(typeof(ElShellReportFieldAttribute));
			schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
			schema.FieldAttributes.Add(typeof(DataFieldParentAttribute));

			schema.DocumentItemType = typeof(ElShellReportPatternDocumentItem);

			schema.BuildSchema();
			return schema;
		}

		public void Update()
		{
			ReportUpdater.UpdateReport<ElShellReport, ElShellReportUpdateCommand<ElShellReport>>(this);
		}
	}
}
