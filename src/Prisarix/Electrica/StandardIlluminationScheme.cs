/*
 * Supplies a default illumination scheme, a fixed list of illuminance levels each paired with a
 * colour. The reference scheme is built once, lazily, and kept private. Create hands out a new
 * root holding newly constructed items on each call, and IsStandard compares a given scheme's
 * settings against the reference.
 */
using System;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Предоставляет стандартную схему освещенности
    /// </summary>
    public static class StandardIlluminationScheme
    {
        /// <summary>
        /// Lazy&lt;T&gt; defaults to thread-safe initialization, so Build runs at most once even on
        /// concurrent first use; the instance itself is never returned to callers.
        /// </summary>
        private static readonly Lazy<IlluminationRootItem> Instance = new Lazy<IlluminationRootItem>(Build);

        /// <summary>
        /// Создает схему освещенности по умолчанию
        /// </summary>
        public static IlluminationRootItem Create()
        {
            // Returns a copy so that edits to the result do not replace the reference that
            // IsStandard compares against.
            return Clone(Instance.Value);
        }

        /// <summary>
        /// Определяет, является ли схема освещенности <paramref name="scheme"/> идентичной схеме по умолчанию
        /// </summary>
        /// <param name="scheme">Схема освещенности для проверки</param>
        public static bool IsStandard(IlluminationRootItem scheme)
        {
            // Delegates to the scheme's own EqualsSettings with the reference as argument; a null
            // scheme throws on this call.
            return scheme.EqualsSettings(Instance.Value);
        }

        private static IlluminationRootItem Build()
        {
            var measurement = new IlluminationRootItem();

            // Eighteen levels from 1 to 800 are added in ascending illuminance order.
            measurement.Children.Add(new IlluminationItem { Illumination = 1, IlluminationColor = new CwColor(255, 0, 0, 1) });
            measurement.Children.Add(new IlluminationItem { Illumination = 5, IlluminationColor = new CwColor(255, 0, 0, 128) });
            measurement.Children.Add(new IlluminationItem { Illumination = 10, IlluminationColor = new CwColor(255, 0, 0, 166) });
            measurement.Children.Add(new IlluminationItem { Illumination = 20, IlluminationColor = new CwColor(255, 0, 0, 205) });
            measurement.Children.Add(new IlluminationItem { Illumination = 30, IlluminationColor = new CwColor(255, 30, 144, 255) });
            measurement.Children.Add(new IlluminationItem { Illumination = 40, IlluminationColor = new CwColor(255, 0, 191, 255) });
            measurement.Children.Add(new IlluminationItem { Illumination = 50, IlluminationColor = new CwColor(255, 0, 206, 209) });
            measurement.Children.Add(new IlluminationItem { Illumination = 75, IlluminationColor = new CwColor(255, 0, 255, 255) });
            measurement.Children.Add(new IlluminationItem { Illumination = 100, IlluminationColor = new CwColor(255, 255, 0, 0) });
            measurement.Children.Add(new IlluminationItem { Illumination = 150, IlluminationColor = new CwColor(255, 255, 99, 71) });
            measurement.Children.Add(new IlluminationItem { Illumination = 200, IlluminationColor = new CwColor(255, 255, 165, 0) });
            measurement.Children.Add(new IlluminationItem { Illumination = 250, IlluminationColor = new CwColor(255, 0, 128, 0) });
            measurement.Children.Add(new IlluminationItem { Illumination = 300, IlluminationColor = new CwColor(255, 60, 179, 113) });
            measurement.Children.Add(new IlluminationItem { Illumination = 400, IlluminationColor = new CwColor(255, 0, 255, 0) });
            measurement.Children.Add(new IlluminationItem { Illumination = 500, IlluminationColor = new CwColor(255, 255, 255, 0) });
            measurement.Children.Add(new IlluminationItem { Illumination = 600, IlluminationColor = new CwColor(255, 250, 250, 210) });
            measurement.Children.Add(new IlluminationItem { Illumination = 700, IlluminationColor = new CwColor(255, 255, 255, 224) });
            measurement.Children.Add(new IlluminationItem { Illumination = 800, IlluminationColor = new CwColor(255, 255, 255, 240) });

            // The reference is sorted here and each copy is sorted again in Clone, so both follow
            // the same SortChildren order regardless of insertion order.
            measurement.SortChildren();
            return measurement;
        }

        private static IlluminationRootItem Clone(IlluminationRootItem source)
        {
            var clone = new IlluminationRootItem();

            // Reads from source.Items but adds to clone.Children. Each element goes through the
            // IlluminationItem copy constructor, so the clone holds new item objects rather than
            // the reference's items.
            foreach (IlluminationItem item in source.Items)
            {
                clone.Children.Add(new IlluminationItem(item));
            }

            clone.SortChildren();

            return clone;
        }
    }
}
