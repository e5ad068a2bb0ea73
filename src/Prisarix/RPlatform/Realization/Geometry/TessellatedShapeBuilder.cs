/*
 * Wraps Revit's TessellatedShapeBuilder, which makes shapes from triangulated faces. The calls
 * follow the builder's order: OpenConnectedFaceSet, AddFace for each face, CloseConnectedFaceSet,
 * Build, and then GetGeometricalObjects; Clear empties the builder so it can be used again.
 * Revit's failure during Build is turned into the platform's own exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Exceptions;
using Prisarix.RBim.RPlatform.Exceptions;
using Prisarix.RBim.RPlatform.Geometry;
using RTessellatedShapeBuilder = Autodesk.Revit.DB.TessellatedShapeBuilder;

// ReSharper disable CheckNamespace
namespace Prisarix.RPlatform.Realization.Geometry
{
    public sealed class TessellatedShapeBuilder : ITessellatedShapeBuilder
    {
        private RTessellatedShapeBuilder RevitTessellatedShapeBuilder { get; }

        public TessellatedShapeBuilder()
        {
            this.RevitTessellatedShapeBuilder = new RTessellatedShapeBuilder();
        }

        public void AddFace(ITessellatedFace face)
        {
            Guard.ThrowIf.Argument.IsNull(face, nameof(face));
            // Each face must be this layer's TessellatedFace type, or the cast throws.
            this.RevitTessellatedShapeBuilder.AddFace(((TessellatedFace) face).RevitTessellatedFace);
        }

        public void OpenConnectedFaceSet(bool isSolid)
        {
            this.RevitTessellatedShapeBuilder.OpenConnectedFaceSet(isSolid);
        }

        public void CloseConnectedFaceSet()
        {
            this.RevitTessellatedShapeBuilder.CloseConnectedFaceSet();
        }

        public void Build()
        {
            try
            {
                this.RevitTessellatedShapeBuilder.Build();
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException e)
            {
                // Only the message is carried over; the original exception and its stack trace are
                // not kept.
                throw new PrisarixInvalidOperationException(e.Message);
            }
        }

        public void Clear()
        {
            this.RevitTessellatedShapeBuilder.Clear();
        }

        public IEnumerable<IGeometryObject> GetGeometricalObjects(IGeometryObjectFactory geometryObjectFactory)
        {
            Guard.ThrowIf.Argument.IsNull(geometryObjectFactory, nameof(geometryObjectFactory));
            // The build result is read at once, while the wrapping with the factory runs only when
            // the sequence is enumerated.
            return this.RevitTessellatedShapeBuilder.GetBuildResult().GetGeometricalObjects().Select(o => geometryObjectFactory.Get(new GeometryObject(o)));
        }
    }
}
