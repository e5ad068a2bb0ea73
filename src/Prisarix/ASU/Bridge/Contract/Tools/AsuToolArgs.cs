namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Аргументы инструмента <see cref="AsuToolkit.AddElement"/> — добавление
/// элемента в систему АСУ ТП.
/// </summary>
/// <param name="Parent">Родитель добавляемого элемента.</param>
/// <param name="Kind">Тип добавляемого узла.</param>
/// <param name="Title">Человеко-читаемое имя элемента.</param>
/// <param name="Code">Идентификатор элемента.</param>
public sealed record AddElementArgs(string Parent, string Kind, string Title, string Code);

/// <summary>
/// Результат <see cref="AsuToolkit.AddElement"/> — присвоенный номер элемента.
/// </summary>
/// <param name="Number">Присвоенный номер элемента.</param>
public sealed record AddElementResult(string Number);

/// <summary>
/// Аргументы инструмента <see cref="AsuToolkit.AddLevel"/> — добавление
/// уровня.
/// </summary>
/// <param name="Name">Имя уровня.</param>
/// <param name="Building">Имя здания (опционально).</param>
/// <param name="Elevation">Отметка уровня (опционально).</param>
/// <param name="Height">Высота уровня (опционально).</param>
/// <param name="WithPlan">Создать сразу план уровня (по умолчанию true).</param>
public sealed record AddLevelArgs(
    string Name,
    string? Building = null,
    double? Elevation = null,
    double? Height = null,
    bool WithPlan = true);

/// <summary>
/// Результат <see cref="AsuToolkit.AddLevel"/> — созданный уровень.
/// </summary>
/// <param name="Name">Имя созданного уровня.</param>
/// <param name="Building">Здание.</param>
/// <param name="Elevation">Отметка уровня.</param>
/// <param name="Height">Высота уровня.</param>
/// <param name="Plan">Имя созданного плана.</param>
public sealed record AddLevelResult(
    string Name,
    string Building,
    double Elevation,
    double Height,
    string Plan);

/// <summary>
/// Аргументы инструмента <see cref="AsuToolkit.AddPlan"/> — добавление
/// плана.
/// </summary>
/// <param name="Level">Имя уровня-родителя.</param>
/// <param name="Building">Имя здания (опционально).</param>
/// <param name="Name">Имя плана (опционально).</param>
public sealed record AddPlanArgs(
    string Level,
    string? Building = null,
    string? Name = null);

/// <summary>
/// Результат <see cref="AsuToolkit.AddPlan"/> — созданный план.
/// </summary>
/// <param name="Plan">Имя созданного плана.</param>
/// <param name="Level">Уровень-родитель.</param>
/// <param name="Building">Здание.</param>
public sealed record AddPlanResult(
    string Plan,
    string Level,
    string Building);

/// <summary>
/// Аргументы инструмента <see cref="AsuToolkit.AddExtraEquipment"/> — добавление
/// строки в «Дополнительное оборудование».
/// </summary>
/// <param name="Record">Номер записи БД.</param>
/// <param name="Quantity">Количество.</param>
/// <param name="Element">Путь к элементу АСУ ТП (опционально).</param>
public sealed record AddExtraEquipmentArgs(
    string Record,
    int Quantity,
    string? Element = null);

/// <summary>
/// Результат <see cref="AsuToolkit.AddExtraEquipment"/> — добавленный
/// (или обновленный) элемент "Дополнительного оборудования".
/// </summary>
/// <param name="Document">Имя документа.</param>
/// <param name="Item">Заполненная строка.</param>
/// <param name="Previous">Прежнее количество (null — новая запись).</param>
public sealed record AddExtraEquipmentResult(
    string Document,
    ExtraEquipmentView Item,
    int? Previous);
