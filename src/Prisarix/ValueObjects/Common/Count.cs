using JetBrains.Annotations;
using Prisarix.ValueObjects.Units;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ValueObjects.Common
{
	/// <summary>
	/// Результат вычислений, физическая величина - Количество (Count)
	/// </summary>
	[PublicAPI]
	public sealed class Count : ValueInInternationalSystemOfUnits
	{
		/// <summary>
		/// Объект, содержащий результат вычислений Количество для класса <see cref="Count" />.
		/// </summary>
		/// <param name="value">Свойство Value</param>
		public Count(uint value)
		{
			Value = value;
		}

		/// <value> Начальное значение </value>
		public uint Value { get; }

		/// <summary>
		/// Get value in SI.
		/// </summary>
		protected internal override double ValueInSI => Value;
		public static Count Parse(string stringValue)
		{
			Argument.IsNull(stringValue, nameof(stringValue));

			// Throws the standard uint.Parse exceptions for text that is not a non-negative
			// integer or is too large for uint.
			return new Count(uint.Parse(stringValue));
		}

		/// <returns> Результат операции </returns>
		/// <param name="first">Первый операнд</param>
		/// <param name="second">Второй операнд</param>
		public static Count operator +
			(Count first, Count second)
		{
			Argument.IsNull(second, nameof(second));
			Argument.IsNull(first, nameof(first));

			// Unsigned addition wraps around on overflow unless the code runs in a checked
			// context.
			return new Count(first.Value + second.Value);
		}

		/// <returns> Абсолютная командная разница между двумя экземплярами </returns>
		/// <param name="other">Экземпляр</param>
		[Pure]
		public Count Difference(Count other)
		{
			Argument.IsNull(other, nameof(other));

			// Subtracts the smaller from the larger so the unsigned result never wraps below zero;
			// equal counts give 0.
			return this > other ? new Count(Value - other.Value) : new Count(other.Value - Value);
		}
	}
}
