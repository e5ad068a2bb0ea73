/*
 * Adds a prefab transformation, as ISpaceItemMatrix3d, to the prefab kit reference.
 */
namespace Prisarix.CAE.Db.Space;

public interface IPrefabProvider : IPrefabRefProvider
{
    ISpaceItemMatrix3d PrefabTransformation { get; }
}
