/*
 * Adapts a Revit transform to ITransform and converts positions and vectors between the
 * platform-neutral types and Revit XYZ on every call. The Origin and basis setters change the
 * wrapped Revit transform in place, while Inverse, Multiply and Translate return new wrappers
 * around new Revit transforms.
 */
#region Usings

using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;

#endregion

namespace Prisarix.RPlatform.Realization.Geometry
{
    /// <summary>
    ///     Реализует преобразование объектов в пространстве. 
    /// </summary>
    internal sealed class Transform : ITransform
    {
        #region Properties

        public Autodesk.Revit.DB.Transform RevitTransform { get; }

        #endregion

        #region Constructors

        public Transform(Autodesk.Revit.DB.Transform transform)
        {
            Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));

            RevitTransform = transform;
        }

        #endregion

        #region Сonstructors, transformations

        /// <summary>
        /// Возвращает или задаёт координаты начала.
        /// </summary>
        public Position3D Origin
        {
            get => RevitTransform.Origin.ToPosition3D();
            set => RevitTransform.Origin = value.ToXyz();
        }

        /// <summary>
        /// Преобразует вектор
        /// </summary>
        public Vector3D OfVector(Vector3D vector)
        {
            // Mapping a vector uses only the basis, so the origin does not shift the result,
            // unlike OfPosition.
            return RevitTransform.OfVector(vector.ToXyz()).ToVector3D();
        }

        /// <summary>
        /// Преобразует точку
        /// </summary>
        public Position3D OfPosition(Position3D position)
        {
            return RevitTransform.OfPoint(position.ToXyz()).ToPosition3D();
        }

        /// <summary>
        /// Возвращает обратное преобразование.
        /// </summary>
        public ITransform Inverse()
        {
            return new Transform(RevitTransform.Inverse);
        }

        public ITransform Multiply(ITransform transform)
        {
            // Because of the cast, the argument must be this class, and any other ITransform
            // implementation raises InvalidCastException. The product applies the argument first,
            // then this transform.
            var t = RevitTransform.Multiply(((Transform)transform).RevitTransform);
            return new Transform(t);
        }

        public ITransform Translate(Vector3D vector)
        {
            var transform = Autodesk.Revit.DB.Transform.CreateTranslation(vector.ToXyz());
            // The translation is multiplied on the right, so it is applied before this transform
            // and its offset is read in this transform's frame: for a 90° rotation about Z, vector
            // (1,0,0) moves the origin to (0,1,0).
            var result = RevitTransform.Multiply(transform);
            return new Transform(result);
        }

        #endregion

        #region Properties

        public Vector3D BasisX
        {
            get => RevitTransform.BasisX.ToVector3D();
            // Each basis setter writes into the wrapped Revit transform, so every holder of
            // RevitTransform sees the change.
            set => RevitTransform.BasisX = value.ToXyz();
        }

        public Vector3D BasisY
        {
            get => RevitTransform.BasisY.ToVector3D();
            set => RevitTransform.BasisY = value.ToXyz();
        }

        public Vector3D BasisZ
        {
            get => RevitTransform.BasisZ.ToVector3D();
            set => RevitTransform.BasisZ = value.ToXyz();
        }

        #endregion
    }
}
