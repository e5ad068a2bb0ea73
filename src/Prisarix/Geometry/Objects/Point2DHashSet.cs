using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    /// Хеш-множество точек
    /// </summary>
    [PublicAPI]
    public sealed class Point2DHashSet
    {
        /// <summary>
        /// Despite the name, no hashing is used. Points are kept sorted by X, then by Y, with
        /// lookups going through the comparer on each level.
        /// </summary>
        private readonly SortedDictionary<double, SortedSet<double>> _xList;
        private readonly IComparer<double> _comparer;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Point2DHashSet() : this(new DoubleEpsilonComparer(0.00001))
        {}

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="comparer">Компаратор</param>
        /// <exception cref="ArgumentNullException"></exception>
        public Point2DHashSet(IComparer<double> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));
            _comparer = comparer;
            _xList = new SortedDictionary<double, SortedSet<double>>(comparer);
        }

        /// <summary>
        /// Добавление точки в хеш-множество
        /// </summary>
        /// <param name="point">Точка</param>
        /// <returns>Если точка была успешно добавлена в хеш-множество - true. Если точка уже была в хеш-множестве, действие не выполняется и возвращается false.</returns>
        public bool Add(Point2D point)
        {
            // An X equal to a stored key under the comparer reuses that key's row. The stored X
            // stays the one added first.
            if (!_xList.TryGetValue(point.X, out var yList))
            {
                yList = new SortedSet<double>(_comparer);
                _xList.Add(point.X, yList);
            }
            // A duplicate is not stored and Count does not change.
            if (yList.Contains(point.Y))
            {
                return false;
            }
            // The inner Add cannot fail here because Contains just checked with the same comparer.
            Count++;
            yList.Add(point.Y);
            return true;
        }

        /// <summary>
        /// Количество записей
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// Возвращает перечень объектов
        /// </summary>
        /// <returns></returns>
        public List<Point2D> GetObjects()
        {
            var list = new List<Point2D>();
            foreach (KeyValuePair<double,SortedSet<double>> item in _xList)
            {
                // Points are rebuilt from the stored keys, which can differ slightly from the
                // values passed to Add. Example: add (1.0; 2.0), then (1.000001; 3.0) with a
                // comparer that treats 1.0 and 1.000001 as equal; the second comes back as (1.0;
                // 3.0).
                list.AddRange(item.Value.Select(i => new Point2D(item.Key, i)));
            }
            return list;
        }

        /// <summary>
        /// Проверяет, содержится ли точка в хеш-множестве.
        /// </summary>
        /// <param name="point">Точка</param>
        /// <returns>Истина - если точка содержится, иначе - ложь</returns>
        public bool Contains(Point2D point)
        {
            // Stops at the first missing level without creating any rows.
            return _xList.TryGetValue(point.X, out var yList) && yList.Contains(point.Y);
        }
    }
}
