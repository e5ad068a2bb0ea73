/*
 * Exposes one module flag, shared by the device, automat and device-type contracts.
 */
namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IDbIsModuleProvider
    {
        bool DbIsModule { get; }
    }
}
