namespace Prisarix.ASU.AddIn.Reports.EmbeddedParts;

/// <summary>
/// Установка реквизитов закладных изделий в Студии.
/// </summary>
public interface IAsuEmbeddedPartsInstaller
{
    /// <summary>
    /// Installs the embedded parts details into the Studio.
    /// </summary>
    void Install();
}
