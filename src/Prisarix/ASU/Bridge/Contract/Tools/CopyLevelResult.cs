namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <param name="Name">Имя созданного этажа.</param>
/// <param name="Building">Дом, куда попал этаж (созданный, если такого не было).</param>
/// <param name="Elevation">Отметка созданного этажа, м.</param>
/// <param name="Height">Высота созданного этажа, м.</param>
/// <param name="Rooms">Сколько помещений скопировали; помечены, что зачем на этаже — надо вести заново.</param>
public sealed record CopyLevelResult(
    string Name,
    string Building,
    double Elevation,
    double Height,
    int Rooms);
