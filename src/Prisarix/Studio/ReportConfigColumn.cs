/*
 * Column of a report configuration: Width defaults to 20, and GetType returns the first
 * ReportConfigColumnType child whose DataType equals the given data type, or null if there is
 * none.
 */
using System;
using System.Linq;
using Prisarix.Reflection;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio
{
	public class ReportConfigColumn : ItemComposite
	{
		[Property(Text = PlatformLocalizationDictionary.Поле, Category = PlatformLocalizationDictionary.Отображение)]
		public override string Text
		{
			get => base.Text;
			set => base.Text = value;
		}

		/// <summary>
		/// Compares data types by reference. Matching by the first hit means that if two children
		/// share a data type, only the earlier one is found.
		/// </summary>
		public ReportConfigColumnType GetType(ReportDataType type)
		{
			return Children.OfType<ReportConfigColumnType>().FirstOrDefault(columnType => columnType.DataType == type);
		}

		public Int32 Width { get; set; } = 20;
	}
}
