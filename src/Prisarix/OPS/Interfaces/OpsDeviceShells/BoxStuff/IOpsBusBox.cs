/*
 * Extends the box contract with bus-box operations: listing served slot sockets, adding serve
 * trains, creating and pairing contact groups, deleting objects and supplying marking strings.
 * AddServeTrain has a form that takes a socket and a form that takes no arguments.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.Markable;
using Prisarix.Kit.PropertyPage;
using Prisarix.OPS.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using Prisarix.CAE.Db;


namespace Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff
{
    public interface IOpsBusBox : IOpsBox, ICustomPropetyPage, IMasterDeviceNumberProvider, IPropertyGridImageProvider
    {
        List<IOpsSlotSocket> GetServeSocketList();
        void UpdateImage();
        /// <summary>
        /// Returns the created group and reports the chosen wire through selectedWire, which, being
        /// an out parameter, is assigned on every normal return.
        /// </summary>
        IOpsBoxContactGroup ShowCreateContactGroupForm(out int  selectedWire);
        List<IOpsBoxContactGroup> GetOppositeGroups(IOpsBoxContactGroup contactGroup);
        void AddServeTrain(IOpsSlotSocket socket);
        void DeleteObject(IAcadObject delObj);
        void AddServeTrain();

        /// <summary>
        /// These read-only strings carry Markable keys. MarkControlDevice and MarkControllerDevice
        /// are distinct members under different keys.
        /// </summary>
        [Markable(ObjectLibOpsLocalizationDictionary.MarkControlDeviceNumber)]
        string MarkControlDevice { get; }
        [Markable(ObjectLibOpsLocalizationDictionary.TrainOrSoundZone)]
        string MarkSlaveTrainNumber { get; }
        [Markable(ObjectLibOpsLocalizationDictionary.MarkSlaveTrainLabel)]
        string MarkSlaveTrainLabel { get; }

        [Markable(ObjectLibOpsLocalizationDictionary.MarkTrainNumberAndLabel_label)]
        string MarkTrainNumber { get; }

        [Markable(ObjectLibOpsLocalizationDictionary.MarkTrainNumberPlusBif_label)]
        string AddressTrainNumber { get; }

        [Markable(ObjectLibOpsLocalizationDictionary.MarkControlDeviceNumber_label)]
        string MarkControllerDevice { get; }
    }
}
