using System.Collections.Generic;
using Prisarix.RbimExchange.Export.Data;

namespace Prisarix.RbimExchange.Export.Services.Interfaces
{
    // The type, not the Prisarix.Graphic namespace that the enclosing namespace would find first.
    using Graphic = Prisarix.RbimExchange.Export.Data.Graphic;

    public interface IModelBuilder
    {
        /// <summary>
        /// Returns the model assembled from whatever the Add overloads have supplied so far.
        /// </summary>
        Model Build();

        void Add(IReadOnlyCollection<Level> levels);

        void Add(IReadOnlyCollection<GraphicElement> graphicElements);

        /// <summary>
        /// Spatial elements are taken as a lazy sequence, not a sized collection.
        /// </summary>
        void Add(IEnumerable<SpatialElement> spatialElements);

        void Add(IReadOnlyDictionary<int, Graphic> graphics);

        void Add(IReadOnlyList<ElementMaterial> materials);
    }
}
