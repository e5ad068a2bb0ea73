namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

/// <summary>
/// Уникальный идентификатор этажа в иерархии пространственных областей.
/// </summary>
/// <remarks>
/// Номер этажа хранится в контуре как <c>double</c>. Поле <see cref="Number"/>
/// приводится к <c>int</c> в момент создания <see cref="FloorNode"/>, чтобы
/// избежать проблем с равенством дробных значений и упростить сортировку.
/// </remarks>
/// <param name="BuildingId"> Идентификатор здания. </param>
/// <param name="Number"> Целочисленный номер этажа. </param>
public readonly record struct FloorId(int BuildingId, int Number);
