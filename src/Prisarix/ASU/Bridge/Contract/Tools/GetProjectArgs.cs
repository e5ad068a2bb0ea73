namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Аргументы <see cref="AsuToolKeys.GetProject"/> — то, что агент обязан задать явно.
/// </summary>
/// <param name="Element">
/// Полный путь root-элемента ветки (<c>Тип/Категория/.../Узел</c>) — значение поля
/// <c>root_element_path</c>, которое отдаёт <see cref="AsuToolKeys.FindEquipment"/>.
/// <c>null</c> — без фильтра: справочник узлов и шаблонов, без оборудования.
/// </param>
public sealed record GetProjectArgs(string? Element = null);
