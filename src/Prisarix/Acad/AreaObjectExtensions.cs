using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Common.Guard;

namespace Prisarix.Acad
{
    public static class AreaObjectExtensions
    {
        /// <summary>
        /// Cached open generic GetContour&lt;T&gt;, closed over a runtime type in GetContourByType.
        /// </summary>
        private static readonly MethodInfo GetContourMethod = typeof(AreaObjectExtensions).GetMethod(nameof(GetContour));

        /// <summary>
        /// Метаметод получения контура заданного типа из коллекции контуров
        /// </summary>
        /// <typeparam name="T">Тип контура</typeparam>
        /// <returns>Экземпляр контура</returns>
        public static T? GetContour<T>(this IAreaObject areaObject) where T : class, IAreaContour
        {
            var contour = areaObject.AreaContours.OfType<T>().FirstOrDefault();
            if (contour != null)
            {
                return contour;
            }

            if (areaObject.AreaContoursTypeAttached == null)
            {
                areaObject.AreaContoursTypeAttached = new HashSet<Type>();
            }

            var key = typeof(T);
            if (!areaObject.AreaContoursTypeAttached.Add(key))
            {
                return null;
            }

            contour = areaObject.Net.ModelAreaData.GetAreaForPoint<T>(areaObject.AreaPosition, areaObject.AcId.paperId);
            if (contour == null)
            {
                return null;
            }

            areaObject.AreaContours.Add(contour);
            return contour;
        }

        /// <summary>
        /// Получение контура заданного типа IAcadContour из общей коллекции AreaContours.
        /// </summary>
        /// <param name="areaObject">Объект IAreaObject.</param>
        /// <param name="type">Тип контура, который необходимо извлечь.</param>
        /// <returns>Экземпляр IAcadContour или null, если контур не найден.</returns>
        public static IAcadContour? GetContourByType(this IAreaObject areaObject, Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            Guard.ThrowIf.Argument.IsNull(areaObject, nameof(areaObject));

            // MakeGenericMethod throws if type does not satisfy the class, IAreaContour
            // constraint. A found contour not implementing IAcadContour yields null.
            var genericGetContourMethod = GetContourMethod?.MakeGenericMethod(type);

            return genericGetContourMethod?.Invoke(null, new object[] { areaObject }) as IAcadContour;
        }

        /// <summary>
        /// Форматированный текст абсолютной высоты по относительной высоте
        /// </summary>
        public static string GetFormatedAbsolutHeightByRelativeLevel(this IAreaObject areaObject, double height)
        {
            var floor = areaObject.GetContour<IBuildingModelFloorContour>();
            // Without a floor contour, the relative height is treated as absolute.
            double floorAbsoluteHeight = floor?.FloorAbsolutHeight ?? 0;
            return HeightFormatUtils.GetFormatedAbsolutHeight(height + floorAbsoluteHeight);
        }

        /// <summary>
        /// Получить список родительских контуров указанного типа <typeparamref name="T"/> из коллекции выше стоящих ящиков
        /// </summary>
        public static List<T> GetAllParentContours<T>(this IAreaObject areaObject)
            where T : class, IAreaContour
        {
            List<T> resultParentContours = new List<T>();

            // Защита от бесконечного цикла
            var existingContours = new HashSet<T>();

            IAreaObject? currentAreaObject = areaObject;
            while (currentAreaObject != null)
            {
                T? parentAreaContour = currentAreaObject.AreaContours.OfType<T>().FirstOrDefault();
                if (parentAreaContour == null || !existingContours.Add(parentAreaContour))
                {
                    break;
                }

                resultParentContours.Add(parentAreaContour);
                currentAreaObject = parentAreaContour;
            }

            return resultParentContours;
        }
    }
}
