using System.Collections.Generic;
using Prisarix.Guard;

namespace Prisarix.RbimExchange.Export.Data
{
    /// <summary>
    /// Описание уровня.
    /// Высота уровня привязана к нулю проекта
    /// </summary>
    public sealed class Level
    {
        public string Id { get; }

        public string Name { get; }

        public double Elevation { get; }

        /// <summary>
        /// Графические объекты, привязанные к уровню
        /// </summary>
        public IReadOnlyList<GraphicElement> GraphicElements { get; set; } = new List<GraphicElement>();

        /// <summary>
        /// Пространственные элементы, привязанные к уровню
        /// </summary>
        public IReadOnlyList<SpatialElement> SpatialElements { get; set; } = new List<SpatialElement>();

        /// <summary>
        /// Elevation is not range-checked, so negative values, levels below the project zero, are
        /// allowed.
        /// </summary>
        public Level(string id, string name, double elevation)
        {
            ThrowIf.Argument.IsNull(id, nameof(id));
            // Name may be empty but not null. GraphicElements and SpatialElements start as empty
            // lists and can be replaced through their setters.
            ThrowIf.Argument.IsNull(id, nameof(id));
            ThrowIf.Argument.IsNull(name, nameof(name));

            Id = id;
            Name = name;
            Elevation = elevation;
        }
    }
}
