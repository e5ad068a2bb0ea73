using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module.BuildingModel;

/// <summary>
/// Objects keyed by drawing points: points whose coordinates differ by no more than the tolerance
/// on each axis share one entry.
/// </summary>
/// <typeparam name="T">The type of the objects.</typeparam>
internal sealed class Point3DDictionary<T> where T : class
{
	/// <summary>
	/// Levels keyed by X, then Y, then Z, all compared with the tolerance.
	/// </summary>
	private readonly SortedDictionary<double, SortedDictionary<double, SortedDictionary<double, T>>> _xList;
	private readonly IComparer<double> _comparer;

	/// <param name="tolerance">The largest difference of a coordinate at which two points are one.</param>
	public Point3DDictionary(double tolerance)
	{
		_comparer = new DoubleEpsilonComparer(tolerance);
		_xList = new SortedDictionary<double, SortedDictionary<double, SortedDictionary<double, T>>>(_comparer);
	}

	/// <summary>
	/// The object of the point, or null when none is stored there.
	/// </summary>
	public T? this[Point3d point]
	{
		get
		{
			if (_xList.TryGetValue(point.X, out var yList)
				&& yList.TryGetValue(point.Y, out var zList)
				&& zList.TryGetValue(point.Z, out var obj))
			{
				return obj;
			}

			return null;
		}
	}

	/// <summary>
	/// Stores the object at the point. False, and the object stored first is kept, when the point
	/// already has one.
	/// </summary>
	public bool Add(Point3d point, T obj)
	{
		Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
		if (!_xList.TryGetValue(point.X, out var yList))
		{
			yList = new SortedDictionary<double, SortedDictionary<double, T>>(_comparer);
			_xList.Add(point.X, yList);
		}

		if (!yList.TryGetValue(point.Y, out var zList))
		{
			zList = new SortedDictionary<double, T>(_comparer);
			yList.Add(point.Y, zList);
		}

		if (zList.ContainsKey(point.Z))
		{
			return false;
		}

		zList.Add(point.Z, obj);
		return true;
	}

	/// <summary>
	/// All stored objects, ordered by X, then Y, then Z of their points.
	/// </summary>
	public IEnumerable<T> GetObjects()
	{
		return _xList.Values.SelectMany(yList => yList.Values).SelectMany(zList => zList.Values);
	}
}
