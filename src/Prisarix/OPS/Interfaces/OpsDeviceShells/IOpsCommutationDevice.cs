/*
 * Declares a commutation device as an OPS device with a database record, a settable commutation
 * device type and six read-only mark strings. Its SpecTable entry sets Visible to false, unlike
 * the bus end device, while Db still fills the description field. Only CommutationDeviceType has a
 * setter here, so it is the one value changed through this interface.
 */
using Prisarix.OPS.Db.DbTables.DbObjects;
using Prisarix.OPS.Enums;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Acad;
using ObjectLibOpsLocalizationDictionary = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;
using CaeProjectLocalizationDictionary = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;
using CaeKitLocalizationDictionary = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;
using Platform = Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells;
[SpecTable(ObjectLibOpsLocalizationDictionary.OpsCommutationDevice, CaeProjectLocalizationDictionary.Equipment, Visible = false)]
public interface IOpsCommutationDevice : IOpsDevice
{
    [SpecField(PlatformLocalizationDictionary.Description)]
    DbOpsCommutationDevice Db { get; }

    /// <summary>
    /// The Property attribute shows this value under the Specification category. Its type is an
    /// enum from Prisarix.OPS.Enums.
    /// </summary>
    [Property(ObjectLibOpsLocalizationDictionary.OpsCommutationDeviceType, PlatformLocalizationDictionary.Specification)]
    OpsCommutationDeviceTypeEnum CommutationDeviceType { get; set; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkControlDevice)]
    string MarkControlDevice { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkControllerDevice)]
    string MarkControllerDevice { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkSlaveTrainNumber)]
    string MarkSlaveTrainNumber { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkSlaveTrainLabel)]
    string MarkSlaveTrainLabel { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkTrainNumber)]
    string MarkTrainNumber { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.AddressTrainNumber)]
    string AddressTrainNumber { get; }
}
