namespace Prisarix.Heating.AddIn;

/// <summary>
/// Сервис для передачи изменений.
/// </summary>
public interface IHtTabService
{
}
