/*
 * Combines the consumer control device contract with IMasterDeviceNumberProvider, ICurrentProvider
 * and IOpsDeviceWithKzProtection into one device type. It adds a database record for the
 * specification description and read-only mark strings. It is listed in a specification table
 * under the OPS devices group and in a note table.
 */
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using ObjectLibOpsLocalizationDictionary = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;
using Platform = Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells;
[SpecTable(ObjectLibOpsLocalizationDictionary.OpsControlAndOperationDevice, ObjectLibOpsLocalizationDictionary.OpsDevices)]
[NoteTable(ObjectLibOpsLocalizationDictionary.OpsControlAndOperationDevice)]
public interface IOpsControlAndOperationDevice : IConsumerControlDevice, IMasterDeviceNumberProvider, ICurrentProvider, IOpsDeviceWithKzProtection
{
    [SpecField(PlatformLocalizationDictionary.Description)]
    DbOpsControlAndOperationDevice Db { get; }

    /// <summary>
    /// Named ControlDevice but keyed as MarkControlDevice. It sits beside the inherited
    /// ControlDeviceNumber from IControlDevice as a separate member.
    /// </summary>
    [Markable(ObjectLibOpsLocalizationDictionary.MarkControlDevice)]
    string ControlDevice { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkControllerDevice)]
    string MarkControllerDevice { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkTrainNumber)]
    string MarkTrainNumber { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkSlaveTrainNumber)]
    string MarkSlaveTrainNumber { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkSlaveTrainLabel)]
    string MarkSlaveTrainLabel { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.AddressTrainNumber)]
    string AddressTrainNumber { get; }
}
