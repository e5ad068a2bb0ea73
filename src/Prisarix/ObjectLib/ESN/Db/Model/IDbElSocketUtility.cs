/*
 * Exposes the ElSocketUtilityTypeEnum type of a socket utility record.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IDbElSocketUtility
    {
        ElSocketUtilityTypeEnum SocketUtilityType { get; }
    }
}
