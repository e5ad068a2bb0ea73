/*
 * Root of the export data: the building with its levels, the graphics keyed by integer id and the
 * material list, each of which the constructor requires to be non-null. IsEmpty is true only when
 * every level has no graphic elements and no spatial elements. ToSerializableModel in
 * ModelExtensions turns the whole model into its serializable form.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Guard;
using Prisarix.RbimExchange.Export.Data;

namespace Prisarix.RbimExchange.Export.Data
{
    public sealed class Model
    {
        /// <summary>
        /// Здание модели
        /// </summary>
        public Building Building { get; }

        /// <summary>
        /// Графические объекты модели
        /// </summary>
        public IReadOnlyDictionary<int, Graphic> Graphics { get; }

        /// <summary>
        /// Материалы элементов
        /// </summary>
        public IReadOnlyList<ElementMaterial> Materials { get; }

        public Model(Building building, IReadOnlyDictionary<int, Graphic> graphics, IReadOnlyList<ElementMaterial> materials)
        {
            ThrowIf.Argument.IsNull(materials, nameof(materials));
            ThrowIf.Argument.IsNull(building, nameof(building));
            ThrowIf.Argument.IsNull(graphics, nameof(graphics));
            Building = building;
            // Stored as given; ToSerializableModel uses each key as the id of its serialized
            // graphic.
            Graphics = graphics;
            Materials = materials;
        }

        /// <summary>
        /// Пуста ли модель на всех уровнях?
        /// </summary>
        public bool IsEmpty()
            => Building.Levels.All(l => l.GraphicElements.IsEmpty() && l.SpatialElements.IsEmpty());
    }
}
