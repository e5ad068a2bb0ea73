namespace Prisarix.ASU.AddIn.Reports.SignalList;

/// <summary>
/// Установка перечня сигналов в Студии.
/// </summary>
public interface IAsuSignalListInstaller
{
    /// <summary>
    /// Installs the signal list into the Studio.
    /// </summary>
    void Install();
}
