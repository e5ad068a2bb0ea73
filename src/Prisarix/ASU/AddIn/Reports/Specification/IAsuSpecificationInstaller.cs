namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Установка спецификации оборудования в Студии.
/// </summary>
public interface IAsuSpecificationInstaller
{
    /// <summary>
    /// Installs the equipment specification into the Studio.
    /// </summary>
    void Install();
}
