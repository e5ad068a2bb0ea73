using System.Windows;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.CAE.Isolines
{
    /// <summary>
    /// Результат построения изолинии (набора изобар) в плоскости проекции: набор дискретных контуров 2D.
    /// </summary>
    public readonly struct IsolineLevelLoops2D
    {
        /// <summary>
        /// Shared empty result, returned by the stitcher when a level has no segments.
        /// </summary>
        public static IsolineLevelLoops2D Empty { get; } = new IsolineLevelLoops2D(ConstantList<IsolineLevelContour2D>.Empty);

        /// <summary>
        /// Коллекция дискретных контуров 2D.
        /// </summary>
        public ConstantList<IsolineLevelContour2D> Contours { get; }

        /// <summary>
        /// Each contour is either an open chain or a closed loop whose last point repeats its
        /// first.
        /// </summary>
        internal IsolineLevelLoops2D(ConstantList<IsolineLevelContour2D> contours) => Contours = contours;
    }
}
