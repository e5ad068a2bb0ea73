/*
 * Declares the base contract for OPS devices: a bus device and port master with a Db record,
 * label, train number and slot sockets, plus note and spec metadata on its members. The executive
 * device extends it directly, and the notifier extends it through the Kz-protection contract. Each
 * of them narrows Db to its own record type.
 */
using Prisarix.Acad.Localization;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.OPS.Db;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    [NoteTable(Text = ObjectLibOpsLocalizationDictionary.Ops_Device)]
    [OldNoteType("OpsDevice")]
    [TypeConverter(typeof(OpsDeviceToStringConverter))]
    public interface IOpsDevice : Prisarix.SCS.IBusDevice, CAE.Db.IDwgSchemaListObject, CAE.IPortMaster, CAE.ILabeledObject,
        CAE.Model.BoM.IDbSpecificationObject, CAE.Module.BuildingModel.RoomServices.IBuildingInfoMark, Acad.IAcadDbIdObject
    {

        /// <summary>
        /// Redeclared with new, so the base Db is hidden and callers see DbOpsDevice; derived
        /// shells repeat this with narrower types.
        /// </summary>
        [SpecField]
        new DbOpsDevice Db
        {
            get;
        }

        /// <summary>
        /// Redeclared so this Label carries the cable, address-table, cabling and spec column tags.
        /// One implementation may satisfy both this Label and the hidden base one.
        /// </summary>
        [Reflection.Property(Text = PlatformLocalizationDictionary.Label,
            Category = PlatformLocalizationDictionary.Appearance)]
        [OpsExtendedCableDicFieldAttribute(Text = PlatformLocalizationDictionary.Label)]
        [OpsAddressTableFieldAttribute(Text = PlatformLocalizationDictionary.Label)]
        [OpsTableCablingField(Text = PlatformLocalizationDictionary.Label)]
        [SpecField(Text = PlatformLocalizationDictionary.Label)]
        new string Label { get; set; }


        [Reflection.Property(Text = PlatformLocalizationDictionary.obj,
            Category = PlatformLocalizationDictionary.Appearance, HasResetMenuItem = true)]
        int DbIdPrp { get; set; }

        int TrainNumber { get; set; }
        /// <summary>
        /// ReadOnly applies only to the Reflection.Property metadata; the interface still declares
        /// a setter, so code can assign the value.
        /// </summary>
        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.Train_Number_For_Marking,
                    ReadOnly = true, Category = PlatformLocalizationDictionary.Appearance)
        ]
        string TrainNumberForMarkingStr { get; set; }
        List<IOpsSlotSocket> SlotSockets { get; }

        string GetSlaveTrainNumber();

        [OpsTrainTableField(Text =
                    ObjectLibOpsLocalizationDictionary.Ops_ObjectTrain
                    )]
        [SpecField(Text =
                    ObjectLibOpsLocalizationDictionary.Ops_ObjectTrain
                    )]
        string OpsTrainTableMark { get; }

        /// <summary>
        /// Takes a master slot socket and gives a yes/no marking decision for this device in that
        /// slot.
        /// </summary>
        bool CheckIfDeviceShouldBeMarked(IOpsSlotSocket imasterSlot);

        [NoteField(Text = CadToolwareLocalizationDictionary.ObjectLabel)]
        string ObjectLabel { get; set; }

        /// <summary>
        /// The same value is exposed both as a note field and as a spec field.
        /// </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.MountingHeight)]
        [SpecField(Text = PlatformLocalizationDictionary.MountingHeight)]
        double MountingHeightMm { get; set; }

        /// <summary>
        /// Get-only, so it appears in notes but cannot be assigned through this contract.
        /// </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.Level)]
        string NoteLevel { get; }

        bool DeviceAddressManualSet { get; set; }

        bool GetAutonomousMode();

    }
}
