/*
 * Declares the executive device shell: an IOpsDevice with battery compartment and PoE contracts.
 * Db is narrowed to DbOpsExecutiveDevice, and six read-only strings are each tagged Markable with
 * their own label key.
 */
using Prisarix.Acad.Localization;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.OPS.Db;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{

    [SpecTable(Text = ObjectLibOpsLocalizationDictionary.Executive,
               Category = ObjectLibOpsLocalizationDictionary.Executive)]
    [NoteTable(Text = ObjectLibOpsLocalizationDictionary.Executive)]

    public interface IOpsExecutiveDevice: IOpsDevice, IBatteryCompartment, IOpsPoeSupportDevice
    {

        /// <summary>
        /// Hides IOpsDevice.Db, so callers get DbOpsExecutiveDevice directly.
        /// </summary>
        new DbOpsExecutiveDevice Db
        {
            get;
        }


        /// <summary>
        /// MarkableAttribute and Markable name the same attribute class, because C# lets the
        /// Attribute suffix be dropped, so both spellings behave alike.
        /// </summary>
        [MarkableAttribute(Text = ObjectLibOpsLocalizationDictionary.Ops_ObjectAdr)]
        string MarkControlDevice { get; }

        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_ObjectAddrController)]
        string MarkControllerDevice { get; }

        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_ObjectLoopAdr)]
        string MarkSlaveTrainNumber { get; }

        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_LabelInLoopSlave)]
        string MarkSlaveTrainLabel { get; }

        [MarkableAttribute(Text = ObjectLibOpsLocalizationDictionary.Ops_Label)]
        string MarkTrainNumber { get; }

        /// <summary>
        /// IOpsNotifier redeclares all six of these members with the same label keys.
        /// </summary>
        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_Object_Address_Marking)]
        string AddressTrainNumber { get; }

    }

}
