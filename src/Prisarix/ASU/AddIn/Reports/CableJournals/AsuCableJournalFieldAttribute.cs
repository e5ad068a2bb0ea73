using Prisarix.Reflection;
namespace Prisarix.ASU.AddIn.Reports.CableJournals;

/// <summary>Признак поля вывода кабельного журнала проекта АСУ-2</summary>
public sealed class AsuCableJournalFieldAttribute : ItemAttribute;
