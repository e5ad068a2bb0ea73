/*
 * Declares an OPS annunciator as a device that is also a consumer section object and a port slave.
 * It carries a database record, an editable protection object and read-only mark strings.
 * Attributes tie each member to a localization key for its role: Property for shown properties,
 * Markable for marking text, and the address and train table field attributes for those tables.
 * The interface is also tagged for a note table and with an old note type name.
 */
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Studio.DocCore;
using Prisarix.Electrica;
using Prisarix.CAE;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using ObjectLibOpsLocalizationDictionary = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;
using Platform = Prisarix.PlatformLocalizationDictionary;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.CAE.Model.Markable;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.Acad;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells;


[OldNoteType("OpsAnnunciator")]
[NoteTable(ObjectLibOpsLocalizationDictionary.OpsAnnunciator)]
public interface IOpsAnnunciator : IOpsDevice, ICaeConsumerSectionObject, IPortSlave
{
    [Property(ObjectLibOpsLocalizationDictionary.ProtectionObject, PlatformLocalizationDictionary.Specification)]
    DbOpsAnnunciator Db { get; }

    [OpsAddressTableField(ObjectLibOpsLocalizationDictionary.ProtectionObject)]
    [OpsTrainTableField(ObjectLibOpsLocalizationDictionary.ProtectionObject)]
    [Property(ObjectLibOpsLocalizationDictionary.ProtectionObject, PlatformLocalizationDictionary.Specification)]
    string ProtectionObject { get; set; }

    /// <summary>
    /// The mark strings are get-only, so implementers derive them; they cannot be set through this
    /// interface.
    /// </summary>
    [Markable(ObjectLibOpsLocalizationDictionary.MarkControlDevice)]
    string MarkControlDevice { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkControllerDevice)]
    string MarkControllerDevice { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkControlDeviceMarkControllerDevice2)]
    string MarkControlDeviceMarkControllerDevice { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkSlaveTrainNumber)]
    string MarkSlaveTrainNumber { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkSlaveTrainLabel)]
    string MarkSlaveTrainLabel { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.MarkTrainNumber)]
    string MarkTrainNumber { get; }

    [Markable(ObjectLibOpsLocalizationDictionary.AddressTrainNumber)]
    string AddressTrainNumber { get; }
}
