namespace Prisarix.ASU.AddIn.Plans;

/// <summary>
/// Окно свойств плана.
/// </summary>
public interface IPlanPropertyWindow
{
    /// <summary>
    /// Показывает окно свойств объекта.
    /// </summary>
    void Show(object properties, string objectName);
}
