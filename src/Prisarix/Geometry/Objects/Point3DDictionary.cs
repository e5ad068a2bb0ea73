using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    /// Трехмерный словарь, в котором хранится непространственная информация, сопоставленная с пространственной
    /// </summary>
    /// <typeparam name="T">Тип непространственной информации</typeparam>
    [PublicAPI]
    public sealed class Point3DDictionary<T> where T : class
    {
        /// <summary>
        /// Levels keyed by X, then Y, then Z, all with one comparer. Each axis is matched
        /// independently.
        /// </summary>
        private readonly SortedDictionary<double, SortedDictionary<double, SortedDictionary<double, T>>> _xList;
        private readonly IComparer<double> _comparer;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Point3DDictionary() : this(new DoubleEpsilonComparer(0.00001))
        { }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="comparer">Компаратор, сравнивающий координаты</param>
        /// <exception cref="ArgumentNullException"></exception>
        public Point3DDictionary(IComparer<double> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));
            _comparer = comparer;
            _xList = new SortedDictionary<double, SortedDictionary<double, SortedDictionary<double, T>>>(_comparer);
        }

        /// <summary>
        /// Объект, привязанный к точке
        /// </summary>
        /// <param name="point">Точка</param>
        /// <returns>Объект</returns>
        public T this[Point3D point] => GetPointObject(point);

        /// <summary>
        /// Добавление в список точки с объектом из функции получения объекта
        /// </summary>
        /// <param name="point">Точка</param>
        /// <param name="obj">Объект</param>
        /// <returns>true - если объект с такими координатами не был найден и объект с заданными координатами был добавлен в список, false - если объект был найден.</returns>
        public bool Add(Point3D point, T obj)
        {
            // Null objects are rejected, so a null from the indexer always means no point matched.
            Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
            // Missing X and Y levels are created before the duplicate check. On a duplicate they
            // already existed, so nothing new is left behind.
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
            // On a duplicate the object stored first is kept.
            if (zList.ContainsKey(point.Z))
            {
                return false;
            }
            // zList.Add cannot throw after the ContainsKey check with the same comparer, so
            // incrementing first keeps Count correct.
            Count++;
            zList.Add(point.Z, obj);
            return true;
        }

        /// <summary>
        /// Returns null at the first level with no matching key.
        /// </summary>
        private T GetPointObject(Point3D point)
        {
            if (!_xList.TryGetValue(point.X, out var yList))
                return null;
            if (!yList.TryGetValue(point.Y, out var zList))
                return null;
            zList.TryGetValue(point.Z, out var obj);
            return obj;
        }

        /// <summary>
        /// Возвращает перечень объектов
        /// </summary>
        /// <returns></returns>
        public List<T> GetObjects()
        {
            // Objects come out ordered by X, then Y, then Z, as sorted by the comparer.
            return _xList.SelectMany(yList => yList.Value)
                         .SelectMany(zList => zList.Value)
                         .Select(obj => obj.Value)
                         .ToList();
        }

        /// <summary>
        /// Количество записей
        /// </summary>
        public int Count { get; private set; }
    }
}
