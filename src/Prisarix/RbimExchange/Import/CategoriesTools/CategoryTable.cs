/*
 * The XML root is "Table", and each repeated "TableRow" element becomes one entry in TableRows.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Prisarix.RbimExchange.Import.CategoriesTools
{
	[XmlRoot(ElementName = "Table")]
	public sealed class CategoryTable
	{
		[XmlElement(ElementName = "TableRow")] public List<CategoryTableRow> TableRows { get; set; }
	}
}
