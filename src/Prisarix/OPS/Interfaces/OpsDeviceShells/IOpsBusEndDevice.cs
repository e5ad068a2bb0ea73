/*
 * Declares a bus end device as an OPS device with a database record and six read-only mark
 * strings. The SpecTable attribute places it in the equipment section of a specification, with Db
 * supplying the description field. Markable attributes expose each string under its localization
 * key.
 */
using Prisarix.OPS.Db.DbTables.DbObjects;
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
[SpecTable(ObjectLibOpsLocalizationDictionary.OpsBusEndDevice, CaeProjectLocalizationDictionary.Equipment)]
public interface IOpsBusEndDevice : IOpsDevice
{
    [SpecField(PlatformLocalizationDictionary.Description)]
    DbOpsBusEndDevice Db { get; }

    /// <summary>
    /// These six mark members are also declared, with the same names and keys, on the annunciator
    /// and commutation device interfaces, without a shared base interface.
    /// </summary>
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
