/*
 * Exposes which shell utility type a database SCS item has.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards
{
    public interface IDbScsShellUtility
    {
        ScsShellUtilityTypeEnum DbShellUtilityType { get; }
    }
}
