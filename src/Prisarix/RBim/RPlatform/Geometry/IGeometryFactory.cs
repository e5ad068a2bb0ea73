using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Geometry factory
    /// </summary>
    public interface IGeometryFactory
    {
        /// <summary>
        /// Revit ArcFactory
        /// </summary>
        /// <value>
        /// Revit ArcFactory
        /// </value>
        IArcFactory ArcFactory { get; }
        /// <summary>
        /// Revit LineFactory
        /// </summary>
        /// <value>
        /// Revit LineFactory
        /// </value>
        ILineFactory LineFactory { get; }
        /// <summary>
        /// Revit CurveLoopFactory
        /// </summary>
        /// <value>
        /// Revit CurveLoopFactory
        /// </value>
        ICurveLoopFactory CurveLoopFactory { get; }
        /// <summary>
        /// Revit SolidFactory
        /// </summary>
        /// <value>
        /// Revit SolidFactory
        /// </value>
        ISolidFactory SolidFactory { get; }
        /// <summary>
        /// Revit BooleanOperations
        /// </summary>
        /// <value>
        /// Revit BooleanOperations
        /// </value>
        IBooleanOperations BooleanOperations { get; }
        /// <summary>
        /// Revit TransformFactory
        /// </summary>
        /// <value>
        /// Revit TransformFactory
        /// </value>
        ITransformFactory TransformFactory { get; }
        /// <summary>
        /// Revit SolidUtils
        /// </summary>
        /// <value>
        /// Revit SolidUtils
        /// </value>
        ISolidUtils SolidUtils { get; }
        /// <summary>
        /// Revit SpatialElementGeometryCalculator
        /// </summary>
        /// <value>
        /// Revit SpatialElementGeometryCalculator
        /// </value>
        ISpatialElementGeometryCalculator SpatialElementGeometryCalculator { get; }
        /// <summary>
        /// Revit PlaneFactory
        /// </summary>
        /// <value>
        /// Revit PlaneFactory
        /// </value>
        IPlaneFactory PlaneFactory { get; }
        /// <summary>
        /// The factories below have setters, so an implementation can replace them after
        /// construction; callers should read them at use time instead of caching them early.
        /// </summary>
        IDirectShapeFactory DirectShapeFactory { get; set; }
        /// <summary>
        /// Makes tessellated faces that are fed to the TessellatedShapeBuilder.
        /// </summary>
        ITessellatedFaceFactory TessellatedFaceFactory { get; set; }
        /// <summary>
        /// Collects tessellated faces and turns them into geometry objects for a direct shape.
        /// </summary>
        ITessellatedShapeBuilder TessellatedShapeBuilder { get; set; }
        /// <summary>
        /// Converts the generic geometry objects the builder produces into the objects used by this
        /// layer.
        /// </summary>
        IGeometryObjectFactory GeometryObjectFactory { get; set; }
        /// <summary>
        /// Makes the solid options that ISolidFactory methods accept, holding a material and a
        /// graphics style.
        /// </summary>
        ISolidOptionsFactory SolidOptionsFactory { get; }
    }
}
