namespace Prisarix.CAE.Db.Evos.Models;

/// <summary>
/// Класс <see cref="EvosPropertyValue"/> представляет свойство с его значением.
/// </summary>
public sealed class EvosPropertyValue
{
	/// <summary>
	/// Класс <see cref="EvosPropertyValue"/> представляет свойство с его значением.
	/// </summary>
	/// <param name="info"><see cref="EvosPropertyInfo"/>.</param>
	/// <param name="value">Значение свойства.</param>
	public EvosPropertyValue(EvosPropertyInfo info, object? value)
	{
		this.Info = info;
		this.Value = value;
	}

	/// <summary>
	/// Получает <see cref="EvosPropertyInfo"/>.
	/// </summary>
	public EvosPropertyInfo Info { get; }

	/// <summary>
	/// Получает значение свойства.
	/// </summary>
	public object? Value { get; }

	/// <summary>
	/// Проверяет, содержит ли свойства именно пустое значение. .
	/// </summary>
	/// <returns>Значение флага, указывающего, является ли свойство именно пустым.</returns>
	public bool IsEmpty() => IsValueEmpty(Value);

	/// <summary>
	/// Проверяет, является ли переданное значение пустым.
	/// </summary>
	/// <param name="value">Проверяемое значение.</param>
	/// <returns>Значение флага, указывающего, является ли переданное свойство именно пустым.</returns>
	public static bool IsValueEmpty(object? value) => value is not string strValue ? value is null : string.IsNullOrWhiteSpace(strValue);
}
