/*
 * Exposes one ElInstallationType value; IDbElDevice inherits this contract.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IInstallationTypeProvider
    {
        ElInstallationType InstallationType { get; }
    }
}
