namespace Prisarix.OPS.Impl.TreeFloatingPpServices;

/// <summary>
/// Сервис управления всплывающей панелью трансляциями с IP-камер
/// </summary>
public interface IVideoObservationFloatingWindowService
{
    /// <summary>
    /// Показ всплывающей панели с трансляциями с IP-камер
    /// </summary>
    void ShowVideoObservationFloatingWindow();
}
