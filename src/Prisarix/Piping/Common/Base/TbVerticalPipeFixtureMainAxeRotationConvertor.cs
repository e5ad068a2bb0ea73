/*
 * Fills in an unset main-axis rotation of a vertical pipe fixture from its transform-matrix angle,
 * using zero when that angle is also unset. The fixture is saved only when the rotation was unset.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Piping.Common.Equipment;

namespace Prisarix.Piping.Common.Base
{
    public static class TbVerticalPipeFixtureMainAxeRotationConvertor
    {
        /// <summary>
        /// Any rotation below this threshold, such as double.MinValue, counts as not yet set.
        /// </summary>
        private const double UninitedDouble = double.MinValue / 2;

        /// <summary>
        /// Определяет поворот главной оси объекта с учетом коэффициентов матрицы трансформации
        /// </summary>
        public static void Convert([NotNull] TbVerticalPipeFixtureBase fixture)
        {
            if (fixture.MainAxeRotation < UninitedDouble)
            {
                fixture.MainAxeRotation = fixture.TransformMatrix.AlphaAngle;
                if (fixture.MainAxeRotation < UninitedDouble)
                {
                    fixture.MainAxeRotation = 0;
                }
                fixture.SaveMe();
            }
        }
    }
}
