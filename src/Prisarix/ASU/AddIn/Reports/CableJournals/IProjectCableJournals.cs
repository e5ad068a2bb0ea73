using Prisarix.ASU.Core.ProjectModel.Cables;

namespace Prisarix.ASU.AddIn.Reports.CableJournals;

/// <summary>
/// Журналы кабелей проекта, собранные из проектных данных.
/// </summary>
public interface IProjectCableJournals
{
    /// <summary>
    /// Собирает лист журнала.
    /// </summary>
    CableJournalSheet Collect(CableJournal journal);
}
