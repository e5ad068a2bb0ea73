/*
 * Wraps a host DirectShape element so that wrapper geometry can be added to it or can replace its
 * geometry. Each public method checks its argument for null, then passes through DoAction.
 * DoAction turns the wrapper list into host geometry objects and makes one host call with them.
 * The builder overload first produces wrapper objects through the given factory and then reuses
 * the list overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.General;
using Exception = System.Exception;

namespace Prisarix.RPlatform.Realization.Geometry
{
    sealed class DirectShape : RevitElement, IDirectShape
    {
        /// <summary>
        /// The same host object is passed to the base constructor, so this property and the base
        /// element refer to one shape.
        /// </summary>
        private Autodesk.Revit.DB.DirectShape RevitShape { get; }

        public DirectShape(Autodesk.Revit.DB.DirectShape revitShape) : base(revitShape)
        {
            RevitShape = revitShape;
        }

        /// <summary>
        /// Adds the given geometry to the shape's existing geometry; it goes through the same
        /// conversion as SetShape.
        /// </summary>
        public void AppendShape(IReadOnlyList<IGeometryObject> geometryObjects)
        {
            Guard.ThrowIf.Argument.IsNull(geometryObjects, nameof(geometryObjects));
            DoAction(objects => { RevitShape.AppendShape(objects); }, geometryObjects);
        }

        /// <summary>
        /// Replaces the shape's geometry with the given list rather than adding to it.
        /// </summary>
        public void SetShape(IReadOnlyList<IGeometryObject> geometryObjects)
        {
            Guard.ThrowIf.Argument.IsNull(geometryObjects, nameof(geometryObjects));
            DoAction(objects => { RevitShape.SetShape(objects); }, geometryObjects);
        }

        public void SetShape(ITessellatedShapeBuilder shapeBuilder, IGeometryObjectFactory geometryObjectFactory)
        {
            Guard.ThrowIf.Argument.IsNull(shapeBuilder, nameof(shapeBuilder));
            // The builder's output is materialised with ToList so it fits the list overload and
            // gets the same null check and filtering.
            SetShape(shapeBuilder.GetGeometricalObjects(geometryObjectFactory).ToList());
        }

        private void DoAction(Action<IList<Autodesk.Revit.DB.GeometryObject>> action,
            IReadOnlyList<IGeometryObject> geometryObjects)
        {
            // OfType keeps only this layer's GeometryObject wrappers and drops any other
            // IGeometryObject implementation without an error; for example, a list of three items
            // where one is a foreign implementation yields two host objects.
            var revitObjects = geometryObjects.OfType<GeometryObject>().Select(o => o.RevitObject).ToList();
            // The action runs once with the whole list; an empty list runs it zero times, and any
            // exception from the host call is passed on.
            if (revitObjects.Count > 0)
                action(revitObjects);
        }
    }
}
