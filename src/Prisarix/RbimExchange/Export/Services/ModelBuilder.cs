/*
 * Collects levels, spatial elements, graphic elements, graphics and materials through repeated Add
 * calls, then assembles them into one Model with a single building. Build orders the levels by
 * elevation and gives each level the elements whose LevelId matches its Id, so elements whose
 * level was never added are left out of the building. Graphics and materials are passed to the
 * model unchanged.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.RbimExchange.Export.Data;
using Prisarix.RbimExchange.Export.Services.Interfaces;
using Prisarix.RbimExchange.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.RbimExchange.Export.Services
{
    // The type, not the Prisarix.Graphic namespace that the enclosing namespace would find first.
    using Graphic = Prisarix.RbimExchange.Export.Data.Graphic;

    public sealed class ModelBuilder : IModelBuilder
    {
        [NotNull] private const string BuildingNumber = "1";
        /// <summary>
        /// The number and name are fixed, so every built model holds exactly one building.
        /// </summary>
        [NotNull] private readonly string _buildingName = Strings.Здание + " " + BuildingNumber;

        [NotNull] private readonly List<Level> _levels = new List<Level>();
        [NotNull] private readonly List<SpatialElement> _spatialElements = new List<SpatialElement>();
        [NotNull] private readonly List<GraphicElement> _graphicElements = new List<GraphicElement>();
        [NotNull] private readonly Dictionary<int, Graphic> _graphics = new Dictionary<int, Graphic>();
        [NotNull] private readonly List<ElementMaterial> _elementMaterials = new List<ElementMaterial>();

        [NotNull]
        public Model Build()
        {
            // Levels are the only required input: without them Build throws, even if elements were
            // added.
            if (_levels.IsEmpty())
            {
                throw new InvalidOperationException(Strings.МодельНеБудетВыгруженаВПроектеНеОбнаруженыПодходящиеЭлементы);
            }

            // OrderBy keeps the order in which levels were added when elevations are equal; for
            // example, levels added at 3000 and then 0 become [0, 3000].
            var orderedLevels = _levels.OrderBy(level => level.Elevation).ToList();
            foreach (var level in orderedLevels)
            {
                // Each level's lists are rebuilt from all collected elements and assigned to the
                // Level objects passed to Add, so a second Build call reassigns the lists rather
                // than appending to them.
                List<SpatialElement> spatialElements = _spatialElements.Where(e => e.LevelId.Equals(level.Id)).ToList();
                List<GraphicElement> graphicElements = _graphicElements.Where(e => e.LevelId.Equals(level.Id)).ToList();

                level.SpatialElements = spatialElements;
                level.GraphicElements = graphicElements;
            }

            var building = new Building(BuildingNumber, _buildingName, orderedLevels);

            return new Model(building, _graphics, _elementMaterials);
        }

        /// <summary>
        /// Levels, graphic elements and graphics reject empty input, while spatial elements and
        /// materials accept it, so callers with a possibly empty result must skip the first three
        /// calls.
        /// </summary>
        public void Add([NotNull] [ItemNotNull] IReadOnlyCollection<Level> levels)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(levels, "levels");

            _levels.AddRange(levels);
        }

        public void Add([NotNull] [ItemNotNull] IReadOnlyCollection<GraphicElement> graphicElements)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(graphicElements, "graphicElements");

            _graphicElements.AddRange(graphicElements);
        }

        public void Add([NotNull] IEnumerable<SpatialElement> spatialElements)
        {
            Guard.ThrowIf.Argument.IsNull(spatialElements, "spatialElements");

            _spatialElements.AddRange(spatialElements);
        }

        public void Add([NotNull] IReadOnlyDictionary<int, Graphic> graphics)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(graphics, "graphics");

            _graphics.AddRange(graphics);
        }

        public void Add([NotNull] IReadOnlyList<ElementMaterial> materials)
        {
            Guard.ThrowIf.Argument.IsNull(materials, "materials");

            _elementMaterials.AddRange(materials);
        }
    }
}
