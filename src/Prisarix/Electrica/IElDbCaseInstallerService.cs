using Prisarix.Acad;

namespace Prisarix.Electrica;

/// <summary>
/// The overload without arguments returns the net it worked on. The other overload works on the net
/// it is given.
/// </summary>
public interface IElDbCaseInstallerService
{
    /// <summary>
    /// Подбор оболочек по БД
    /// </summary>
    IAcadNet InstallCases();

    void InstallCases(IAcadNet net);
}
