using System;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
///     Стратегия работы в случае, если величина вектора равна нулю
/// </summary>
[PublicAPI]
public enum ZeroVectorStrategy
{
	/// <summary>
	///     В случае нулевого вектора - выброс исключения
	/// </summary>
	Throw,

	/// <summary>
	///     В случае нулевого вектора - возвращение оси X
	/// </summary>
	ReturnXAxis,

	/// <summary>
	///     В случае нулевого вектора - возвращение оси Y
	/// </summary>
	ReturnYAxis,

	/// <summary>
	///     В случае нулевого вектора - возвращение оси Z
	/// </summary>
	ReturnZAxis
}

/// <summary>
/// Decides what a normalising operation returns when the vector has zero length, according to the
/// strategy chosen by the caller.
/// </summary>
internal class ZeroVectorHandler
{
	[MustUseReturnValue]
	public static Vector3 Handle(ZeroVectorStrategy strategy)
	{
		switch (strategy)
		{
			case ZeroVectorStrategy.Throw:
				// Thrown as DivideByZeroException because normalising a zero-length vector would
				// mean dividing by its length of zero.
				throw new DivideByZeroException("vector length is zero");
			case ZeroVectorStrategy.ReturnXAxis:
				return Vector3.XAxis;
			case ZeroVectorStrategy.ReturnYAxis:
				return Vector3.YAxis;
			case ZeroVectorStrategy.ReturnZAxis:
				return Vector3.ZAxis;
			// Reached only for an integer cast to ZeroVectorStrategy that does not match any
			// defined member.
			default:
				throw new ArgumentOutOfRangeException(nameof(strategy), strategy, default);
		}
	}
}
