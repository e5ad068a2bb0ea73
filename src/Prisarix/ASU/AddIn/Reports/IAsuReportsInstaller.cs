namespace Prisarix.ASU.AddIn.Reports;

/// <summary>
/// Установка отчётов АСУ в Студии.
/// </summary>
public interface IAsuReportsInstaller
{
    /// <summary>
    /// Installs the automation system reports into the Studio.
    /// </summary>
    void Install();
}
