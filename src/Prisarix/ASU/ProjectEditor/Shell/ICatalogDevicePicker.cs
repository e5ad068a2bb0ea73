using Prisarix.Data;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Окно выбора устройства из каталога.
/// </summary>
public interface ICatalogDevicePicker
{
    /// <summary>
    /// Возвращает выбранное устройство из каталога.
    /// </summary>
    IDbObject PickDevice();
}
