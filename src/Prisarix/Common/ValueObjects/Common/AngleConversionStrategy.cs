using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
///     Стратегия конвертации угла
/// </summary>
[PublicAPI]
public enum AngleConversionStrategy
{
	/// <summary>
	///     При конвертации выброс исключения
	/// </summary>
	Overflow,

	/// <summary>
	///     При конвертации - обрезать угол до диапазона
	/// </summary>
	Trim
}
