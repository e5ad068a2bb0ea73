/*
 * Supplies the choice list for the document column picker. A null item gives an empty list.
 * Otherwise the localized no-output entry comes first, followed by the Text of each document
 * column item in the item's pattern document.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;

namespace Prisarix.Kit.Doc_Core
{
	public
	class
		DocumentColumnValuesProvider
		:
		ValueListConverter<
			PatternItem,
			string>
	{
		protected override
		List<string> GetValues(
			PatternItem patternItem )
		{
			List<string>
				list =
					new List<string>();

			if ( patternItem == null )
			{
				return
					list;
			}

			list
				.Add(
					PatternTableColumnItem.NonColumnName );

			DocPattern
				pattern =
					patternItem.MainParent as DocPattern;

			list
				.AddRange(
					pattern
						.Document
						.Children
						.OfType<PatternDocumentColumnItem>()
						.Select(
							column =>
								column.Text ) );

			return
				list;
		}
	}
}
