using Prisarix.Geometry.Objects;

namespace Prisarix.RbimExchange.Export.Data
{
    /// <summary>
    /// Систкмы самонесущих координат, заданная единичными векторами, перпендикулярными друг другу,
    /// характеризует поворот графического элемента на модели и объекта внутри него
    /// </summary>
    public sealed class RotationData
    {
        /// <summary>
        /// Нормаль к стене или 3-я компонента
        /// </summary>
        public Vector3D BasisX { get; }

        /// <summary>
        /// вдоль стены или 1 компонента
        /// </summary>
        public Vector3D BasisY { get; }

        /// <summary>
        /// Вертикальная 2-я компонента
        /// </summary>
        public Vector3D BasisZ { get; }

        /// <summary>
        /// Создать поворот с координатами по умолчанию
        /// </summary>
        public RotationData()
        {
            // The default is the identity rotation: each basis equals its world axis.
            BasisX = Vector3D.XAxis;
            BasisY = Vector3D.YAxis;
            BasisZ = Vector3D.ZAxis;
        }

        /// <summary>
        /// Создать поворот с указанными параметрами
        /// </summary>
        /// <param name="basisX">Нормаль к стене или 3-я компонента </param>
        /// <param name="basisY">Вдоль стены или 1 компонента</param>
        /// <param name="basisZ">Вертикальная 2-я компонента</param>
        public RotationData(Vector3D basisX, Vector3D basisY, Vector3D basisZ)
        {
            // Vectors are stored as given; the code does not check that they are unit length or
            // perpendicular, so callers must supply an orthonormal set.
            BasisX = basisX;
            BasisY = basisY;
            BasisZ = basisZ;
        }
    }
}
