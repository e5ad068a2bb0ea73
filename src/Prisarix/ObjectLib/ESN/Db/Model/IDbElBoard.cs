/*
 * Extends BrineRiaExplosionSafeProvider with read-only structure type, board type and InstBoxEnum
 * values for a board.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IDbElBoard : BrineRiaExplosionSafeProvider
    {
        BoardStructureType StructureType { get; }
        BoardType BoardType { get; }
        InstBoxEnum DbInstType { get; }
    }
}
