using Prisarix.ASU.ProjectEditor.Checks;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
///     Чертежи и ведомости проекта.
/// </summary>
public interface IProjectDocuments
{
    /// <summary>
    ///     Чертёж состава оборудования по территориальным блокам и функциональным подсистемам.
    /// </summary>
    void DrawDivisionScheme();

    /// <summary>
    ///     Чертёж структурной схемы.
    /// </summary>
    void DrawStructuralScheme();

    /// <summary>
    ///     Чертёж функциональной схемы автоматизации.
    /// </summary>
    void DrawAutomationScheme();

    /// <summary>
    ///     Чтение ведомости сигналов ввода / вывода.
    /// </summary>
    ReconciliationReading ReadIoTable(string path);
}
