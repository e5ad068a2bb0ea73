/*
 * Declares a settable UgoOpsDeviceData string and SelectUgoOpsDeviceData, which returns object.
 */
namespace Prisarix.OPS.Interfaces
{
    public interface IContainUgoName
    {
        string UgoOpsDeviceData { get; set; }

        object SelectUgoOpsDeviceData();
    }
}
