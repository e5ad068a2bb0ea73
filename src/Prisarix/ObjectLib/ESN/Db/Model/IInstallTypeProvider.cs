/*
 * Exposes an install type given as an ElControlMeasureDeviceInstallType value.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IInstallTypeProvider
    {
        ElControlMeasureDeviceInstallType InstallType { get; }
    }
}
