/*
 * Builds a Transformation from a building model object's three axis vectors; the guard rejects a
 * null object before any axis is read.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.Guard;

namespace Prisarix.EBimTools.Extensions
{
    public static class BuildingModelObjectExtensions
    {
        #region Public methods

        /// <summary>
        /// Получает трансформацию объекта модели.
        /// </summary>
        /// <param name="modelObject">Объект модели.</param>
        /// <returns>Трансформация объекта.</returns>
        public static Transformation ToTransformation(this IBuildingModelObject modelObject)
        {
            ThrowIf.Argument.IsNull(modelObject, nameof(modelObject));

            // The axes go in X, Y, Z order, each converted with ToVector; only the three
            // directions are passed, with no origin or position.
            return new Transformation(
                modelObject.AxisX.ToVector(),
                modelObject.AxisY.ToVector(),
                modelObject.AxisZ.ToVector());
        }

        #endregion
    }
}
