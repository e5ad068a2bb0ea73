using Evos.Api.Model;
using Evos.Api.Model.Identifiers;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Db.Evos.Models;

/// <summary>
/// Класс <see cref="EvosFloorMappingContext"/> представляет контекст соответствия между этажом и экземпляром Evos.
/// </summary>
public sealed class EvosFloorMappingContext
{
	/// <summary>
	/// Получает выпущенный этаж Evos, назначенный объекту .
	/// </summary>
	public required IExchangeProduct FloorProduct { get; init; }

	/// <summary>
	/// Получает ссылку Evosна этаж, назченный объекту.
	/// </summary>
	public required EvosInstanceRef? FloorReference { get; init; }

	/// <summary>
	/// Получает матрицу преобразований этажа.
	/// </summary>
	public required TransformationMatrix TransformationMatrix { get; init; }
}
