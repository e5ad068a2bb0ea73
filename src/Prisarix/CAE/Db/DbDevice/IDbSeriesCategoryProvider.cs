/*
 * Supplies read-only Sort and DbCategory strings from an implementing object.
 */
namespace Prisarix.CAE.Db.DbDevice
{
    public interface IDbSeriesCategoryProvider
    {
        string Sort { get; }
        string DbCategory { get; }
    }
}
