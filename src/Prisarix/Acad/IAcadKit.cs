using Prisarix.CAE.Db.Space;
using Prisarix.Data;

namespace Prisarix.Acad
{
    /// <summary>
    /// A placed kit: one drawing node whose layout (<see cref="DbSpace"/>) places several elements,
    /// each built into the model at the kit's position and rotation.
    /// </summary>
    public interface IAcadKit : IAcadNode, ICadObjectTransformMatrix
    {
        /// <summary>
        /// The layout of the kit, or null when the kit has none (for example, on a tool drawing).
        /// </summary>
        IDbSpace DbSpace { get; }

        /// <summary>
        /// Makes the object that shows the properties of one element of the kit.
        /// </summary>
        /// <param name="elementDb">The database object of the element.</param>
        object CreateElementPropertiesObject(IDbObject elementDb);
    }
}
