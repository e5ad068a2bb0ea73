/*
 * Top-level container that ties together the graphic and profile collections, the element and
 * connector lists, and a string id. All five are null-guarded and read-only after construction.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.EBimSerializer.Serialize
{
    public sealed class Model
    {
        public Model(
            GraphicObjects graphicObjects,
            IReadOnlyList<Element> elements,
            ProfileObjects profileObjects,
            IReadOnlyList<Connector> connectors,
            string id)
        {
            Guard.ThrowIf.Argument.IsNull(graphicObjects, nameof(graphicObjects));
            Guard.ThrowIf.Argument.IsNull(elements, nameof(elements));
            Guard.ThrowIf.Argument.IsNull(profileObjects, nameof(profileObjects));
            Guard.ThrowIf.Argument.IsNull(connectors, nameof(connectors));
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));

            GraphicObjects = graphicObjects;
            Elements = elements;
            ProfileObjects = profileObjects;
            Connectors = connectors;
            Id = id;
        }

        /// <summary>
        /// The constructor does not check that any element's GraphicIndices or any connector's
        /// ProfileIndices fall inside these collections' Count.
        /// </summary>
        public GraphicObjects GraphicObjects { get; }

        public IReadOnlyList<Element> Elements { get; }

        public ProfileObjects ProfileObjects { get; }

        public IReadOnlyList<Connector> Connectors { get; }

        public string Id { get; }
    }
}
