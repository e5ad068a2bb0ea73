namespace Prisarix.ASU.AddIn.Reports.SignalList;

/// <summary>
/// Перечень сигналов проекта.
/// </summary>
public interface IProjectSignalList
{
    /// <summary>
    /// Собирает лист перечня сигналов.
    /// </summary>
    SignalListSheet Collect();
}
