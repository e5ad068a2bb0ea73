namespace Prisarix.OPS.Impl.TreeFloatingPpServices;

/// <summary>
/// Сервис управления всплывающей панелью "огней оповещателей"
/// </summary>
public interface INotifiersFloatingWindowService
{
    /// <summary>
    /// Показ всплывающей панели "огня оповещателей"
    /// </summary>
    void ShowNotifiersFloatingWindow();
}
