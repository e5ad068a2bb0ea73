using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    /// Хеш-множество точек
    /// </summary>
    [PublicAPI]
    public sealed class Point3DHashSet
    {
        /// <summary>
        /// Despite the name, no hashing is used. The levels are sorted by X, then Y, then Z, each
        /// compared through the comparer.
        /// </summary>
        private readonly SortedDictionary<double, SortedDictionary<double, SortedSet<double>>> _xList;
        private readonly IComparer<double> _comparer;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Point3DHashSet() : this(new DoubleEpsilonComparer(0.00001))
        {}

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="comparer">Компаратор</param>
        /// <exception cref="ArgumentNullException"></exception>
        public Point3DHashSet(IComparer<double> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));
            _comparer = comparer;
            _xList = new SortedDictionary<double, SortedDictionary<double, SortedSet<double>>>(comparer);
        }
        /// <summary>
        /// Добавление точки в хеш-множество
        /// </summary>
        /// <param name="point">Точка</param>
        /// <returns>Если точка была успешно добавлена в хеш-множество - true. Если точка уже была в хеш-множестве, действие не выполняется и возвращается false.</returns>
        public bool Add(Point3D point)
        {
            // A matching X or Y under the comparer reuses the existing level, so stored keys are
            // the first values added near them.
            if (!_xList.TryGetValue(point.X, out var yList))
            {
                yList = new SortedDictionary<double, SortedSet<double>>(_comparer);
                _xList.Add(point.X, yList);
            }
            if(!yList.TryGetValue(point.Y, out var zList))
            {
                zList = new SortedSet<double>(_comparer);
                yList.Add(point.Y, zList);
            }
            // A duplicate leaves the set and Count unchanged.
            if (zList.Contains(point.Z))
            {
                return false;
            }
            // zList.Add cannot fail after the Contains check with the same comparer.
            Count++;
            zList.Add(point.Z);
            return true;
        }

        /// <summary>
        /// Количество записей
        /// </summary>
        public int Count { get; private set; }
    }
}
