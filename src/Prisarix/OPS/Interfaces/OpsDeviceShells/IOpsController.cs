/*
 * Declares the controller shell: a control device that also joins the schema, PoE and
 * synchronized-device contracts. It narrows Db to DbOpsController and adds three strings tagged
 * Markable, of which only ControlDeviceNumber can be set.
 */
using Prisarix.Acad.Localization;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.OPS.Db;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{

    [SpecTable(Text = ObjectLibOpsLocalizationDictionary.Ops_Controller,
               Category = ObjectLibOpsLocalizationDictionary.Ops_Control_Devices)]
    [NoteTable(Text = ObjectLibOpsLocalizationDictionary.Ops_Controller)]
    public interface IOpsController: IConsumerControlDevice, IOpsSchemaObject, IOpsPoeSupportDevice, ISynchronizedDevice
    {

        /// <summary>
        /// Hides the inherited Db, so code holding an IOpsController gets a DbOpsController without
        /// a cast.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.obj)]
        new DbOpsController Db
        {
            get;
        }

        /// <summary>
        /// The only settable member here; it also carries Reflection.Property metadata under
        /// Appearance.
        /// </summary>
        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_ObjectAddrController)]
        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.Ops_ObjectAddrController,
            Category = PlatformLocalizationDictionary.Appearance)]
        string ControlDeviceNumber { get; set; }

        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_ObjectAdr)]
        string ControlDevice { get; }

        /// <summary>
        /// Read-only. IOpsDevice declares a separate, settable TrainNumberForMarkingStr with a
        /// similar name.
        /// </summary>
        [Markable(Text = ObjectLibOpsLocalizationDictionary.Train_Number_For_Marking)]
        string TrainNumberForMarkingStrMarking { get; }

    }

}
