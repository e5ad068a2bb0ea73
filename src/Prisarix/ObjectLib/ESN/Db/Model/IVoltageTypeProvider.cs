/*
 * Exposes the rated network voltage type; IDbElAutomat inherits this contract.
 */
using Prisarix.ObjectLib.ESN.Db.DbImpl;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IVoltageTypeProvider
    {
        RatedNetVoltageType VoltageType { get; }
    }
}
