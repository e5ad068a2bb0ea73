/*
 * Abstract pattern document item shared by the shell reports. It holds the Word template and the
 * CAD first-page file names, and each is edited through a SelectObjectEditor whose selector calls
 * back into the matching Select method here. Subclasses supply GetPath. That path is passed to
 * SelectFile when choosing a file, and its folder is the base for GetDocTemplateFullPath.
 */
using System.IO;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report._Common;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Kit.Editors;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;

namespace Prisarix.Electrica.Reports.ShellReport
{
	[ItemSerializable]
	public abstract class ElShellReportBasePatternDocumentItem : PatternDocumentItem, IWordPattern
	{
		protected ElShellReportBasePatternDocumentItem()
		{
			// The property has only a getter, so this null stays for the whole life of the item.
			CustomRowsFilter = null;
			// Starts as an empty string rather than null.
			WordDocTemplate = string.Empty;
		}

		/// <summary>
		/// Read on every call, so a change to the subclass's config path takes effect on the next
		/// selection or lookup.
		/// </summary>
		protected abstract string GetPath();

		[ItemPropertySerializable]
		[Property(Text = CaeProjectLocalizationDictionary.AddinKindReportAutomatically,
			Category = CaeProjectLocalizationDictionary.PathDescription,
			EditorType = typeof(SelectObjectEditor<WordDocTemplateElSelector>))]
		public string WordDocTemplate { get; set; }

		[UsedImplicitly]
		public string SelectWordDocTemplate()
		{
			// The Word template choice is limited to dotx files and starts from the current
			// WordDocTemplate value.
			return SelectFile(GetPath(), new[] { @"dotx" }, WordDocTemplate);
		}

		[PropertyOrder(200)]
		[ItemPropertySerializable, Property(Text = ElectricaAddInLocalizationDictionary.ШаблонСтраницы,
			Category = CaeProjectLocalizationDictionary.CadPathDescription,
			EditorType = typeof(SelectObjectEditor<CadDocFirstPageElSelector>))]
		public string CadDocFirstPage { get; set; }

		[UsedImplicitly]
		public string SelectCadDocFirstPage()
		{
			// Same pattern as the template selection, but filtered to dwg files.
			return SelectFile(GetPath(), @"dwg", CadDocFirstPage);
		}

		public string GetDocTemplateFullPath(string fName)
		{
			// A null GetPath result makes Path.GetFullPath throw.
			var reportDir = Path.GetFullPath(Path.GetDirectoryName(GetPath()));
			return PathCombiner.Combine(reportDir, fName);
		}

		public IRowsFilter CustomRowsFilter { get; }
	}
}
