namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller
{
    /// <summary>
    /// Параметры размещения свсистемы в помещении.
    /// </summary>
    /// <param name="Length">Длина сторон прямоугольника, в котором размещается сетка объектов.</param>
    /// <param name="PlacementDistance">Максимальное расстояние между приборами.</param>
    /// <param name="Margin">Максимальный зазор.</param>
    public readonly record struct PlacementParameters(double Length, double PlacementDistance, double Margin);
}
