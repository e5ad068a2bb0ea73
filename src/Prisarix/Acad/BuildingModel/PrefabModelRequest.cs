using System.Collections.Generic;
using Prisarix.CAE.Db.Space;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.BuildingModel
{
    /// <summary>
    /// Immutable set of inputs for building a prefab's model from its owner.
    /// </summary>
    public sealed  class PrefabModelRequest
    {
        public IAcadObject Owner { get; init; }
        public IBuildingModelObject OwnerElement { get; init; }
        public IReadOnlyList<IViewPart> OwnerViewParts { get; init; }
        public IPrefabProvider KitProvider { get; init; }
        /// <summary>
        /// Placement of the prefab itself, as opposed to MergeTransform, which applies to the
        /// objects nested inside it.
        /// </summary>
        public Matrix3d Transform { get; init; }
        /// <summary> Матрица с нужными параметрами для трансформирования
        ///  вложенных в префаб объектов(панелей в модулях,секций в панелях...) </summary>
        public Matrix3d MergeTransform { get; init; }
        public AcadSystemLayer Layer { get; init; }
    }
}
