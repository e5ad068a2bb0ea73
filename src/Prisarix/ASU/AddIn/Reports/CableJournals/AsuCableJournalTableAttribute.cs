using Prisarix.Studio.DocCore;
namespace Prisarix.ASU.AddIn.Reports.CableJournals;

/// <summary>Признак таблицы вывода кабельного журнала проекта АСУ-2</summary>
public sealed class AsuCableJournalTableAttribute : DocSchemaTableAttribute
{
	/// <summary>Инициализирует экземпляр класса параметрами объекта вывода кабельного журнала проекта АСУ-2</summary>
	public AsuCableJournalTableAttribute() => PatternTableItemType = typeof(AsuCableJournalPatternTableItem);
}
