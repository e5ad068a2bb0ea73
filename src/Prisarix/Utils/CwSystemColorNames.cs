using System;
using System.Linq;
using System.Reflection;
using Prisarix.Studio.Utils;

namespace Prisarix.Utils;

/// <summary>
/// Имена цветов: цвет, определенный в <see cref="CwColors"/>, зовется своим именем там (Aqua
/// раньше Cyan, того же цвета); любой другой цвет читается и пишется как #AARRGGBB.
/// </summary>
[Component]
public sealed class CwSystemColorNames : ICwSystemColors
{
	private static readonly PropertyInfo[] DefinedColors = typeof(CwColors)
		.GetProperties(BindingFlags.Public | BindingFlags.Static)
		.Where(property => property.PropertyType == typeof(CwColor))
		.ToArray();

	public CwColor ConvertToColor(string colorName)
	{
		var defined = DefinedColors.FirstOrDefault(property => string.Equals(property.Name, colorName?.Trim(), StringComparison.OrdinalIgnoreCase));
		return defined != null ? (CwColor)defined.GetValue(null) : Converter.ToColor(colorName);
	}

	public string ConvertToString(CwColor color)
	{
		var name = GetDefinedColorName(color);
		return string.IsNullOrEmpty(name) ? Converter.ToString(color) : name;
	}

	/// <summary>
	/// Пустая строка, если цвет не определен.
	/// </summary>
	public string GetDefinedColorName(CwColor cwColor)
	{
		return DefinedColors.FirstOrDefault(property => (CwColor)property.GetValue(null) == cwColor)?.Name ?? string.Empty;
	}
}
