/*
 * Per-data-type setting of a column, kept as a child of ReportConfigColumn. Format starts empty
 * and is edited through ColumnFormatEditor.
 */
using System;
using Prisarix.Reflection;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio
{
	public class ReportConfigColumnType : Item
	{
		/// <summary>
		/// The key that ReportConfigColumn.GetType searches on.
		/// </summary>
		public ReportDataType DataType { get; set; }

		[Property(Text = PlatformLocalizationDictionary.ФорматЗначения, Category = PlatformLocalizationDictionary.Отображение, EditorType = typeof(ColumnFormatEditor))]
		public String Format { get; set; } = String.Empty;
	}
}
