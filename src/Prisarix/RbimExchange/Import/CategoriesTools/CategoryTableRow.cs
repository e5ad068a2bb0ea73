using System.Xml.Serialization;

namespace Prisarix.RbimExchange.Import.CategoriesTools
{
	/// <summary>
	/// A single row of the category table: the source type in Argument and the category in Value.
	/// </summary>
	[XmlRoot(ElementName = "TableRow")]
	public sealed class CategoryTableRow
	{
		/// <summary>
		/// Тип из Cw
		/// </summary>
		[XmlElement(ElementName = "Argument")]
		public string CwType { get; set; }
		/// <summary>
		/// Категория из Revit
		/// </summary>
		[XmlElement(ElementName = "Value")]
		public string RevitCategory { get; set; }
	}
}
