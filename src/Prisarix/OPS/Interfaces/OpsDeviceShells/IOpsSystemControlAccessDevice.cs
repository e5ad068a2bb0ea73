/*
 * Declares the system control access device contract, joining the device, bus, PoE-support and
 * battery-compartment interfaces and adding a typed Db member and five marking strings.
 */
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.SCS;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    [SpecTable(Text = ObjectLibOpsLocalizationDictionary.SystemControlAccessDeviceDescription, Category = ObjectLibOpsLocalizationDictionary.ControlDevice)]
    public interface IOpsSystemControlAccessDevice : IOpsDevice, IBusDevice, IOpsPoeSupportDevice, IBatteryCompartment
    {
        [SpecField(Text = PlatformLocalizationDictionary.standard)]
        DbOpsSystemControlAccessDevice Db { get; }

        /// <summary>
        /// These five members share names and types with IOpsBusBox, so a class implementing both
        /// can satisfy each pair with one public property. Only MarkControlDevice uses a different
        /// Markable key, MarkSlaveDeviceNumber_label here.
        /// </summary>
        [Markable(ObjectLibOpsLocalizationDictionary.MarkSlaveDeviceNumber_label)]
        string MarkControlDevice { get; }

        [Markable(ObjectLibOpsLocalizationDictionary.MarkControlDeviceNumber_label)]
        string MarkControllerDevice { get; }

        [Markable(ObjectLibOpsLocalizationDictionary.TrainOrSoundZone)]
        string MarkSlaveTrainNumber { get; }

        [Markable(ObjectLibOpsLocalizationDictionary.MarkTrainNumberAndLabel_label)]
        string MarkTrainNumber { get; }

        [Markable(ObjectLibOpsLocalizationDictionary.MarkTrainNumberPlusBif_label)]
        string AddressTrainNumber { get; }
    }
}
