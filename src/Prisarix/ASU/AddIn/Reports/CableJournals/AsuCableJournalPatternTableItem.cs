using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
namespace Prisarix.ASU.AddIn.Reports.CableJournals;

/// <summary>Шаблонный объект таблицы кабельного журнала проекта АСУ-2</summary>
[ItemSerializable]
public sealed class AsuCableJournalPatternTableItem : PatternTableItem;
