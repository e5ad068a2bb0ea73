/*
 * Reads the XML category table at the given path and turns each row into a dictionary entry keyed
 * by CwType with RevitCategory as the value.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;


namespace Prisarix.RbimExchange.Import.CategoriesTools
{
	public sealed class CategoryXmlSerializer : ICategorySerializer
	{
		private readonly string _filePath;

		public CategoryXmlSerializer(string filePath)
		{
			Guard.ThrowIf.Argument.IsNull(filePath, "filePath");
			_filePath = filePath;
		}
		public Dictionary<string, string> Deserialize()
		{
			var xmlSerializer = new XmlSerializer(typeof(CategoryTable));
			// The file is opened anew on every call, not once in the constructor.
			using (var streamReader = new StreamReader(_filePath))
			{
				var table = (CategoryTable)xmlSerializer.Deserialize(streamReader);
				var dictionary = new Dictionary<string, string>();
				foreach (CategoryTableRow tableRow in table.TableRows)
				{
					// Add throws on a repeated or null CwType, so each type must appear once in
					// the file.
					dictionary.Add(tableRow.CwType, tableRow.RevitCategory);
				}
				return dictionary;
			}
		}
	}
}
