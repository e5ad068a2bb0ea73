using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    /// Сортированный список точек
    /// </summary>
    [PublicAPI]
    public sealed class Point2DDictionary<T> where T : class
    {
        /// <summary>
        /// Outer level is keyed by X, inner level by Y, both with the same comparer. Each axis is
        /// therefore matched on its own: the match area is a box around the point, not a circle.
        /// </summary>
        private readonly SortedDictionary<double, SortedDictionary<double, T>> _xList;
        private readonly IComparer<double> _comparer;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Point2DDictionary() : this(new DoubleEpsilonComparer(0.00001))
        {}

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="comparer">Компаратор</param>
        /// <exception cref="ArgumentNullException"></exception>
        public Point2DDictionary(IComparer<double> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));
            _comparer = comparer;
            _xList = new SortedDictionary<double, SortedDictionary<double, T>>(_comparer);
        }

        /// <summary>
        /// Объект, соответствующий заданным координатам
        /// </summary>
        /// <param name="x">Координата X</param>
        /// <param name="y">Координата Y</param>
        public T this[double x, double y] => GetPointObject(x, y);

        /// <summary>
        /// Добавление в список точки с объектом из функции получения объекта
        /// </summary>
        /// <param name="x">Координата Х</param>
        /// <param name="y">Координата Y</param>
        /// <param name="obj">Объект</param>
        /// <returns>true - если объект с такими координатами не был найден и объект с заданными координатами был добавлен в список, false - если объект был найден.</returns>
        public bool Add(double x, double y, T obj)
        {
            // An X within the comparer's tolerance of a stored key reuses that row, so the key
            // added first stays the stored X.
            if (!_xList.TryGetValue(x, out var yList))
            {
                yList = new SortedDictionary<double, T>(_comparer);
                _xList.Add(x, yList);
            }
            // On a duplicate the first object is kept and obj is ignored.
            if (yList.ContainsKey(y))
            {
                return false;
            }
            // The inner Add cannot throw here because ContainsKey just ran with the same comparer,
            // so Count stays in step.
            Count++;
            // obj is not checked for null. A stored null is then returned by the indexer just like
            // a missing point.
            yList.Add(y, obj);
            return true;
        }

        /// <summary>
        /// Returns null when no stored X or Y matches under the comparer.
        /// </summary>
        private T GetPointObject(double x, double y)
        {
            if(!_xList.TryGetValue(x, out var yList))
                return null;
            yList.TryGetValue(y, out var obj);
            return obj;
        }

        /// <summary>
        /// Возвращает перечень объектов
        /// </summary>
        /// <returns></returns>
        public List<T> GetObjects()
        {
            // Objects come out ordered by X, then by Y, as sorted by the comparer.
            return _xList.SelectMany(yList => yList.Value)
                            .Select(obj => obj.Value)
                            .ToList();
        }

        /// <summary>
        /// Количество записей
        /// </summary>
        public int Count { get; private set; }
    }
}
