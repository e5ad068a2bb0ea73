/*
 * Declares a two-block optoelectronic complex that joins room, port and complex-annunciator
 * contracts and adds only a Label, shown under the name category as the description.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Reflection;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm
{
    public interface IOpsOptoelectronicActiveTwoBlockComplex :
        IRoomSlave,
        IPortSlave,
        IPortMasterSlave,
        IPortArchitecture,
        IComplexAnnuciator
    {
        [Property(Category = PlatformLocalizationDictionary.NameCategory,
                  Text = PlatformLocalizationDictionary.Description)]
        string Label { get; set; }
    }
}
