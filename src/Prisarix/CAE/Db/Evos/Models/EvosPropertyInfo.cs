using Prisarix.Data;
using Prisarix.Reflection;
using System.Reflection;

namespace Prisarix.CAE.Db.Evos.Models;

/// <summary>
/// Класс <see cref="EvosPropertyInfo"/> представляет информацию о свойстве.
/// </summary>
public sealed class EvosPropertyInfo
{
	/// <summary>
	/// Класс <see cref="EvosPropertyInfo"/> представляет информацию о свойстве.
	/// </summary>
	/// <param name="property"><see cref="PropertyInfo"/>.</param>
	/// <param name="text">Строковый тип свойства.</param>
	/// <param name="category">Категория свойства.</param>
	/// <param name="isKey">Флаг, указывающий, является ли свойство ключом.</param>
	/// <param name="prefix">Префикс свойства..</param>
	public EvosPropertyInfo(PropertyInfo property, string text, string category, bool isKey, string prefix)
	{
		// Plain holder of reflected property metadata: property, its type text, category, key flag
		// and prefix are stored as given, without validation.
		this.Property = property;
		this.Text = text;
		this.Category = category;
		this.IsKey = isKey;
		this.Prefix = prefix;
	}

	/// <summary>
	/// Получает <see cref="PropertyInfo"/>.
	/// </summary>
	public PropertyInfo Property { get; }

	/// <summary>
	/// Получает строковый тип свойства.
	/// </summary>
	public string Text { get; }

	/// <summary>
	/// Получает категорию свойства.
	/// </summary>
	public string Category { get; }

	/// <summary>
	/// Получает флаг, указывающий, является ли свойство ключом.
	/// </summary>
	public bool IsKey { get; }

	/// <summary>
	/// Получает префикс свойства..
	/// </summary>
	public string Prefix { get; }
}
