/*
 * Sets up Word output of the cable journal: a fixed page format and per-page counts, with
 * templates resolved beside the configuration file.
 */
using System.IO;
using Prisarix.CAE.Report;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
namespace Prisarix.ASU.AddIn.Reports.CableJournals;

/// <summary>Объект вывода кабельного журнала проекта АСУ-2</summary>
[ItemSerializable]
public sealed class AsuCableJournalDocumentItem : CaeWordCadPatternDocumentItem
{
	/// <summary>Инициализирует экземпляр класса параметрами вывода журнала</summary>
	public AsuCableJournalDocumentItem()
	{
		PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
		PerStartPage = 26;
		PerNextPage = 28;
	}

	/// <inheritdoc/>
	public override string GetDocTemplateFullPath(string fileName)
	{
		fileName.ThrowIf().IsNull();

		// Templates sit in the directory of ConfigPath, which the installer sets before the schema
		// is created.
		return Path.Combine(AsuCableJournalReport.TemplateFolder, fileName);
	}
}
