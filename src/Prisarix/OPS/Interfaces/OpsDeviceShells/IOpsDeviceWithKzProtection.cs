/*
 * Extends IOpsDevice with read-only queries on a notifier system type and on whether a Kz device
 * is present and a Kz chain is allowed.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    public interface IOpsDeviceWithKzProtection: IOpsDevice 
    {

        OpsNotifierSystemTypeEnum FireSecuritySystemType { get; }

        bool HasKzDevice { get; }

        bool KzChainAllowed { get; }

    }

}
