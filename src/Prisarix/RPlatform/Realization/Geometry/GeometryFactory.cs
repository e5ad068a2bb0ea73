/*
 * Groups the geometry factories and helpers behind one IGeometryFactory. Each instance is created
 * once, when this factory is constructed, and is returned on every read. Four properties have
 * public setters so callers can swap in other implementations. Only the spatial element calculator
 * depends on the document, which is why the constructor requires one.
 */
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RPlatform.Realization.Geometry
{
    sealed class GeometryFactory : IGeometryFactory
    {
        public IArcFactory ArcFactory { get; } = new ArcFactory();

        public ILineFactory LineFactory { get; } = new LineFactory();

        public ICurveLoopFactory CurveLoopFactory { get; } = new CurveLoopFactory();

        public ISolidFactory SolidFactory { get; } = new SolidFactory();

        public IBooleanOperations BooleanOperations { get; } = new BooleanOperations();

        public ITransformFactory TransformFactory { get; } = new TransformFactory();

        public ISolidUtils SolidUtils { get; } = new SolidUtils();

        public IPlaneFactory PlaneFactory { get; } = new PlaneFactory();

        /// <summary>
        /// This property and the next three are settable, unlike the rest; a replacement takes
        /// effect for every later read.
        /// </summary>
        public IDirectShapeFactory DirectShapeFactory { get; set; } = new DirectShapeFactory();

        public ITessellatedFaceFactory TessellatedFaceFactory { get; set; } = new TessellatedFaceFactory();

        public ITessellatedShapeBuilder TessellatedShapeBuilder { get; set; } = new TessellatedShapeBuilder();

        public IGeometryObjectFactory GeometryObjectFactory { get; set; } = new GeometryObjectFactory();

        public ISolidOptionsFactory SolidOptionsFactory { get; } = new SolidOptionsFactory();

        public GeometryFactory(IRevitDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            // The calculator is bound to this document for the lifetime of the factory.
            SpatialElementGeometryCalculator = new SpatialElementGeometryCalculator(document);
        }

        public ISpatialElementGeometryCalculator SpatialElementGeometryCalculator { get; }
    }
}
