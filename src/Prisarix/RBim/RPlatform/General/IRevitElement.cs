/*
 * Common base for every wrapped model element: identity, category, parameters, geometry, location
 * and extensible-storage entities. Parameters can be fetched by Guid, by RevitElementId or by
 * name, and entities are read or written per IRevitSchema.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using System;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitElement: IEquatable<IRevitElement>
    {
        IRevitDocument Document { get; }
        RevitElementId Id { get; }
        string UniqueId { get; }
        string Name { get; set; }

        RevitElementId CategoryId { get; }
        string CategoryName { get; }
        IRevitElementParameter GetParameter(Guid guid);
        IRevitElementParameter GetParameter(RevitElementId id);
        IRevitElementParameter GetParameter(string name);
        void SetParameter(Guid parameterGuid, string errorMessage, double value);

        IEnumerable<IRevitElementParameter> Parameters { get; }

        BoundingBox3D BoundingBox { get; }
        IEnumerable<IRevitElement> GetElementsInside();
        IEnumerable<IRevitElement> GetIntersectingElements(IRevitDocument document);
        /// <summary>
        /// Narrows bounding-box intersections to the given System.Type values and category ids;
        /// IElementTypeObjects supplies such types.
        /// </summary>
        IEnumerable<IRevitElement> GetBoundingBoxIntersectingElements(IRevitDocument document,
            IEnumerable<Type> matchingTypes, IEnumerable<RevitElementId> matchingCategories);

        IEnumerable<IRevitElement> GetElementsInside(IEnumerable<RevitElementId> categories);

        IRevitEntity GetEntity(IRevitSchema schema);

        void SetEntity(IRevitEntity entity);

        /// <summary>
        /// Declared as the base IRevitLocation; IRevitLocationPoint and IRevitLocationCurve add
        /// point or curve data.
        /// </summary>
        IRevitLocation Location { get; }
        IEnumerable<IGeometryObject> GetGeometry();
        IGeometryObject GetGeometryObjectFromReference(IElementReference reference);
        /// <summary>
        /// A read-only list, unlike the plain sequence from Parameters, so it supports indexing and
        /// Count.
        /// </summary>
        IReadOnlyList<IRevitElementParameter> GetOrderedParameters();
    }
}
