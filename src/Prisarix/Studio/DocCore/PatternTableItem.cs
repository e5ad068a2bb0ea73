/*
 * A table node in a pattern structure. Its PatternTableColumnItem children supply mask parts per
 * column name. It is its own table item, so nested section groups resolve to it. It shows Name
 * under the document-output category and answers whether a given part name matches one of its
 * columns.
 */
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Utils;
using System;
using System.Collections.Generic;

namespace Prisarix.Studio.DocCore
{
	[ItemSerializable]
	public class PatternTableItem : PatternGroupItem, IPatternTableItem
	{

		public PatternTableItem()
		{
			Text = KitLocalizationDictionary.Таблица.GetLocalizedString();
			HasEndSpaceLine = true;
		}

		public override IEnumerable<Enum> Images
		{
			get { return new List<Enum> { Platform.Images.Table }; }
		}

		[Property(Text = KitLocalizationDictionary.ИмяТаблицы, Category = KitLocalizationDictionary.ВыводВДокумент), PropertyOrder(3)]
		[ItemPropertySerializable]
		public override String Name { get => base.Name; set { base.Name = value; } }

		public override IPatternTableItem GetTableItem()
		{
			// The upward GetTableItem search from child groups stops here.
			return this;
		}

		public override String Category
		{
			get { return KitLocalizationDictionary.Таблицы.GetLocalizedString(); }
		}

		/// <summary>
		/// Maps the schema table type to the mask parts of the columns whose Text equals part. Only
		/// the first matching column is used.
		/// </summary>
		public override Dictionary<Type, List<MaskPart>> GetSubGroupFields(String part)
		{
			var result = new Dictionary<Type, List<MaskPart>>();
			// Without a SchemaTable the result is an empty dictionary, even when a column matches.
			if (SchemaTable == null) { return result; }

			// Every key is SchemaTable.TableType, so the dictionary holds at most one entry.
			var childs = GetChildren<PatternTableColumnItem>();
			foreach (var child in childs)
				if (child.Text == part && !result.ContainsKey(SchemaTable.TableType))
				{
					result.Add(SchemaTable.TableType, child.MaskParts);
				}
			return result;
		}

		/// <summary>
		/// This ignores SchemaTable, so it can return true while GetSubGroupFields returns an empty
		/// result.
		/// </summary>
		public override Boolean CheckSubGroupFields(String part)
		{
			var childs = GetChildren<PatternTableColumnItem>();
			foreach (var child in childs)
				if (child.Text == part)
				{
					return true;
				}
			return false;
		}
	}
}
