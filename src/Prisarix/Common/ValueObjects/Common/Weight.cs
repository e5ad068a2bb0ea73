using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
///     Вес
/// </summary>
[PublicAPI]
public sealed partial class Weight : IEquatable<Weight>
{
	/// <summary>
	/// The smallest allowed weight is two epsilons, not one, so a valid weight can never compare
	/// equal to zero within Kilogram.Epsilon; anything below this is rejected by the constructor
	/// and by TryCreate.
	/// </summary>
	private static readonly Kilogram MinKilogramValue = Kilogram.Epsilon * 2;

	///     <inheritdoc cref="Kilogram" />
	public readonly Kilogram Kilogram;

	internal Weight(Kilogram kilogram)
	{
		// LessThan is given a tolerance of Kilogram.Zero, so the comparison is exact: a value
		// equal to MinKilogramValue passes, while anything smaller, including zero and negatives,
		// throws.
		if (kilogram.LessThan(MinKilogramValue, Kilogram.Zero))
		{
			throw new ArgumentOutOfRangeException(nameof(kilogram), kilogram, default);
		}

		Kilogram = kilogram;
	}

	/// <summary>
	///     Создать объект-значение класса <see cref="Weight" />
	/// </summary>
	/// <param name="kilogram">Килограмм</param>
	/// <param name="weight">Вес</param>
	/// <returns>True - объект успешно создан; false - объект не создан</returns>
	[MustUseReturnValue]
	public static bool TryCreate(Kilogram kilogram, [MaybeNullWhen(false)] out Weight weight)
	{
		// This repeats the constructor's check so that TryCreate can report failure without
		// throwing; the two checks must stay identical.
		if (kilogram.LessThan(MinKilogramValue, Kilogram.Zero))
		{
			// The null is hidden from callers by MaybeNullWhen(false), so they must test the
			// return value before using the weight.
			weight = null!;

			return false;
		}

		weight = new Weight(kilogram);

		return true;
	}

	/// <summary>
	///     Создать объект-значение класса <see cref="Weight" />
	/// </summary>
	/// <param name="kilogram">Килограмм</param>
	/// <returns>Вес</returns>
	[MustUseReturnValue]
	public static Weight CreateOrThrow(Kilogram kilogram)
	{
		return new Weight(kilogram);
	}

	/// <summary>
	///     Эпсилон
	/// </summary>
	public static readonly WeightEpsilon Epsilon = new(Kilogram.Epsilon);

	/// <summary>
	///     Максимальное значение
	/// </summary>
	public static readonly Weight MaxValue = new(Kilogram.MaxValue);

	/// <summary>
	///     Минимально значение
	/// </summary>
	public static readonly Weight MinValue = new(MinKilogramValue);

	/// <summary>
	///     Значение по умолчанию
	/// </summary>
	public static readonly Weight Default = new(ValueObjectsAccess.Kilogram.FromKilogram(1D));

	/// <summary>
	///     Сложение двух объектов класса <see cref="Weight" />
	/// </summary>
	/// <param name="left">Первое слагаемое</param>
	/// <param name="right">Второе слагаемое</param>
	/// <returns>Сумма</returns>
	/// <exception cref="ArgumentNullException">
	///     Аргумент <paramref name="left" /> или <paramref name="right" /> равен null
	/// </exception>
	public static Weight operator +(Weight left, Weight right)
	{
		ThrowIf.Argument.IsNull(left, nameof(left));
		ThrowIf.Argument.IsNull(right, nameof(right));

		// A sum of two valid weights is still passed through the constructor, so it throws if the
		// result leaves the allowed range, for example if it is not a finite value.
		return new Weight(left.Kilogram + right.Kilogram);
	}

	/// <summary>
	///     Вычитание объекта класса <see cref="Weight" />
	/// </summary>
	/// <param name="left">Уменьшаемое</param>
	/// <param name="right">Вычитаемое</param>
	/// <returns>Разность</returns>
	/// <exception cref="ArgumentNullException">
	///     Аргумент <paramref name="left" /> или <paramref name="right" /> равен null
	/// </exception>
	public static Kilogram operator -(Weight left, Weight right)
	{
		ThrowIf.Argument.IsNull(left, nameof(left));
		ThrowIf.Argument.IsNull(right, nameof(right));

		return left.Kilogram - right.Kilogram;
	}

	/// <summary>
	///     Унарный минус
	/// </summary>
	/// <param name="weight">Вес</param>
	/// <returns>Отрицательный вес</returns>
	/// <exception cref="ArgumentNullException">Аргумент <paramref name="weight" /> равен null</exception>
	public static Kilogram operator -(Weight weight)
	{
		ThrowIf.Argument.IsNull(weight, nameof(weight));

		return -weight.Kilogram;
	}

	/// <summary>
	///     Сумма <see cref="Weight" /> и <see cref="Kilogram" />
	/// </summary>
	/// <param name="weight">Вес</param>
	/// <param name="kilogram">Килограмм</param>
	/// <returns>Сумма</returns>
	/// <exception cref="ArgumentNullException">Аргумент <paramref name="weight" /> равен null</exception>
	public static Kilogram operator +(Weight weight, Kilogram kilogram)
	{
		ThrowIf.Argument.IsNull(weight, nameof(weight));

		return weight.Kilogram + kilogram;
	}

	/// <summary>
	///     Сумма <see cref="Kilogram" /> и <see cref="Weight" />
	/// </summary>
	/// <param name="kilogram">Килограмм</param>
	/// <param name="weight">Вес</param>
	/// <returns>Сумма</returns>
	/// <exception cref="ArgumentNullException">Аргумент <paramref name="weight" /> равен null</exception>
	public static Kilogram operator +(Kilogram kilogram, Weight weight)
	{
		ThrowIf.Argument.IsNull(weight, nameof(weight));

		return kilogram + weight.Kilogram;
	}

	/// <summary>
	///     Разница <see cref="Weight" /> и <see cref="Kilogram" />
	/// </summary>
	/// <param name="weight">Вес</param>
	/// <param name="kilogram">Килограмм</param>
	/// <returns>Разница</returns>
	/// <exception cref="ArgumentNullException">Аргумент <paramref name="weight" /> равен null</exception>
	public static Kilogram operator -(Weight weight, Kilogram kilogram)
	{
		ThrowIf.Argument.IsNull(weight, nameof(weight));

		return weight.Kilogram - kilogram;
	}

	/// <summary>
	///     Разница <see cref="Kilogram" /> и <see cref="Weight" />
	/// </summary>
	/// <param name="kilogram">Килограмм</param>
	/// <param name="weight">Вес</param>
	/// <returns>Разница</returns>
	/// <exception cref="ArgumentNullException">Аргумент <paramref name="weight" /> равен null</exception>
	public static Kilogram operator -(Kilogram kilogram, Weight weight)
	{
		ThrowIf.Argument.IsNull(weight, nameof(weight));

		return kilogram - weight.Kilogram;
	}

	/// <summary>
	///     Произведение
	/// </summary>
	/// <param name="weight">Вес</param>
	/// <param name="scale">Скаляр</param>
	/// <returns>Произведение</returns>
	/// <exception cref="ArgumentNullException">Аргумент <paramref name="weight" /> равен null</exception>
	public static Kilogram operator *(Weight weight, double scale)
	{
		ThrowIf.Argument.IsNull(weight, nameof(weight));

		return weight.Kilogram * scale;
	}

	/// <summary>
	///     Произведение
	/// </summary>
	/// <param name="scale">Скаляр</param>
	/// <param name="weight">Вес</param>
	/// <returns>Произведение</returns>
	/// <exception cref="ArgumentNullException">Аргумент <paramref name="weight" /> равен null</exception>
	public static Kilogram operator *(double scale, Weight weight)
	{
		ThrowIf.Argument.IsNull(weight, nameof(weight));

		return scale * weight.Kilogram;
	}

	/// <summary>
	///     Деление
	/// </summary>
	/// <param name="weight">Вес</param>
	/// <param name="scale">Скаляр</param>
	/// <returns>Частное</returns>
	/// <exception cref="ArgumentNullException">Аргумент <paramref name="weight" /> равен null</exception>
	/// <exception cref="DivideByZeroException">Аргумент <paramref name="scale" /> равен нулю</exception>
	public static Kilogram operator /(Weight weight, double scale)
	{
		ThrowIf.Argument.IsNull(weight, nameof(weight));

		// Checks the scale with the IsZero extension instead of comparing with 0, and throws
		// before any division takes place.
		if (scale.IsZero())
		{
			throw new DivideByZeroException(nameof(scale));
		}

		return weight.Kilogram / scale;
	}

	/// <summary>
	///     Деление
	/// </summary>
	/// <param name="left">Объект класса <see cref="Weight" /></param>
	/// <param name="right">Объект класса <see cref="Weight" /></param>
	/// <returns>Неотрицательный скаляр</returns>
	/// <exception cref="ArgumentNullException">Аргумент <paramref name="left" /> или <paramref name="right" /> равен null</exception>
	public static NonNegativeScalar operator /(Weight left, Weight right)
	{
		ThrowIf.Argument.IsNull(left, nameof(left));
		ThrowIf.Argument.IsNull(right, nameof(right));

		// The right operand is at least MinKilogramValue, so this division cannot be by zero; for
		// example, 10 kg divided by 4 kg gives 2.5.
		return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Kilogram / right.Kilogram);
	}

	/// <summary>
	///     Получить удельный вес (вес / дистанция)
	/// </summary>
	/// <param name="weight">Вес</param>
	/// <param name="distance">Дистанция</param>
	/// <returns>Удельный вес</returns>
	/// <exception cref="ArgumentNullException">Аргумент <paramref name="weight" /> равен null</exception>
	/// <exception cref="DivideByZeroException">Аргумент <paramref name="distance" /> равен нулю</exception>
	public static LinearWeight operator /(Weight weight, Distance distance)
	{
		ThrowIf.Argument.IsNull(weight, nameof(weight));

		// Distance is compared with zero within Distance.Epsilon, so a very short but nonzero
		// distance is also treated as zero and throws.
		if (distance.Equals(new Distance(Meter.Zero), Distance.Epsilon))
		{
			throw new DivideByZeroException(nameof(distance));
		}

		return new LinearWeight(weight.Kilogram / distance.Meter);
	}

	/// <summary>
	///     Получить дистанцию (вес / удельный вес)
	/// </summary>
	/// <param name="weight">Вес</param>
	/// <param name="linearWeight">Удельный вес</param>
	/// <returns>Дистанция</returns>
	/// <exception cref="ArgumentNullException">Аргумент <paramref name="weight" /> равен null</exception>
	public static Distance operator /(Weight weight, LinearWeight linearWeight)
	{
		ThrowIf.Argument.IsNull(weight, nameof(weight));

		// For example, 12 kg divided by 3 kg/m gives 4 m; no zero check is made on the linear
		// weight here.
		var meter = weight.Kilogram / linearWeight.KilogramPerMeter;

		return new Distance(meter);
	}

	/// <inheritdoc />
	public override bool Equals(object? obj)
	{
		// Passes the cast value on to the typed Equals overload, which is defined in another part
		// of this partial class.
		return ReferenceEquals(this, obj) || obj is Weight weight && Equals(weight);
	}
}

/// <summary>
/// Holds the tolerance for weight comparisons. Unlike Weight, zero is allowed here, and only
/// negative values are rejected.
/// </summary>
public readonly struct WeightEpsilon
{
	public WeightEpsilon(Kilogram kilogram)
	{
		// A zero tolerance means an exact comparison.
		if (kilogram.LessThan(Kilogram.Zero, Kilogram.Zero))
		{
			throw new ArgumentOutOfRangeException(nameof(kilogram), kilogram, default);
		}

		Value = kilogram;
	}

	public Kilogram Value { get; }
}
