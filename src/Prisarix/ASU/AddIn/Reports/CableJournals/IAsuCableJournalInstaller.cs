namespace Prisarix.ASU.AddIn.Reports.CableJournals;

/// <summary>
/// Установка журналов кабелей в Студии.
/// </summary>
public interface IAsuCableJournalInstaller
{
    /// <summary>
    /// Installs the cable journals into the Studio.
    /// </summary>
    void Install();
}
