/*
 * Declares an OPS control device that joins the consumer control device contract with
 * IOpsSchemaObject, ICurrentProvider and ISynchronizedDevice. It adds a database record and mark
 * strings.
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
[SpecTable(ObjectLibOpsLocalizationDictionary.OpsControlDevice, ObjectLibOpsLocalizationDictionary.OpsDevices)]
[NoteTable(ObjectLibOpsLocalizationDictionary.OpsControlDevice)]
public interface IOpsControlDevice : IConsumerControlDevice, IOpsSchemaObject, ICurrentProvider, ISynchronizedDevice
{
    [SpecField(PlatformLocalizationDictionary.Description)]
    DbOpsControlDevice Db { get; }

    /// <summary>
    /// Hides IControlDevice.ControlDeviceNumber with a settable member. A class can back both with
    /// one public property, but explicit implementations may return different values.
    /// </summary>
    [Markable(ObjectLibOpsLocalizationDictionary.MarkControlDevice)]
    new string ControlDeviceNumber { get; set; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkControllerDevice)]
    string MarkControllerDevice { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkControlDeviceMarkControllerDevice2)]
    string MarkControlDeviceMarkControllerDevice { get; }
}
