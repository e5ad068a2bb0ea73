namespace Prisarix.CAE.Db.MeasureUnit;

/// <summary>
/// Единицы измерения материалов САЕ.
/// </summary>
public static class CaeMeasureUnit
{
	/// <summary>
	/// Единица измерения материала по умолчанию: штуки.
	/// </summary>
	public const string DbConstMIM = "шт.";
}

/// <summary>
/// Единицы измерения, которые старые данные хранили полем-перечислением MeashureUnit, в порядке
/// хранения; <see cref="CaeMeasureUnitConverter"/> переводит их в текст.
/// </summary>
public enum CaeMeasureUnitEnum
{
	/// <summary>Штуки</summary>
	UNIT_PCS,

	/// <summary>Метры</summary>
	UNIT_MS,

	/// <summary>Квадратные метры</summary>
	UNIT_M2,

	/// <summary>Кубические метры</summary>
	UNIT_M3,

	/// <summary>Погонные метры</summary>
	UNIT_KMS,

	/// <summary>Килограммы</summary>
	UNIT_KGS,

	/// <summary>Тонны</summary>
	UNIT_TS,
}
