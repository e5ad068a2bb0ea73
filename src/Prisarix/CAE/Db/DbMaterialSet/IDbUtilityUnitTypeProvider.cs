/*
 * Supplies one read-only string, UtilityUnitType, from an implementing object.
 */
namespace Prisarix.CAE.Db.DbMaterialSet
{
    public interface IDbUtilityUnitTypeProvider
    {
        string UtilityUnitType { get; }
    }
}
