namespace Prisarix.Electrica;

/// <summary>
/// Сервис установки корпусов на плане
/// </summary>
public interface IElCaseInstallerService
{
    void SetCasePoints();
}
