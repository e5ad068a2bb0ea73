/*
 * Describes the room explication page template: A4 pages with 26 rows on the first page and 28 on
 * each later page. Template files are resolved from the folder that holds the explication
 * configuration file.
 */
using System.IO;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Report.RoomExplication
{
	/// <summary>
	/// Элемент документа c данными для документов-шаблонов.
	/// </summary>
	[ItemSerializable]
	public class RoomExplPatternDocumentItem : CaeWordCadPatternDocumentItem
	{
		public RoomExplPatternDocumentItem()
		{
			PerStartPage = 26;
			PerNextPage = 28;
			PageFormat = A4_210x297;
		}

		public override string GetDocTemplateFullPath(string fName)
		{
			string folderWithConfig = Path.GetFullPath(Path.GetDirectoryName(RoomExplication.ConfigPath));
			return PathCombiner.Combine(folderWithConfig, fName);
		}
	}
}
