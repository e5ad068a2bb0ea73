namespace Prisarix.Electrica.Module;

/// <summary>
/// Показ структуры оболочки: мастер подсветки объектов оболочки на чертеже.
/// </summary>
public interface IElShowShellStructureService
{
    /// <summary>
    /// Открывает мастер; подтверждённые объекты становятся текущим выбором на активном листе.
    /// </summary>
    void ShowWizard();
}
