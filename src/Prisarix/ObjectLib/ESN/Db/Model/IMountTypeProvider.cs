/*
 * Exposes a register-device mount type; IDbElDevice inherits this contract.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IMountTypeProvider
    {
        ElControlRegisterDeviceMountType MountType { get; }
    }
}
