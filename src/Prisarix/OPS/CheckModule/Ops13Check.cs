/*
 * Checks that selected device kinds have a master slot socket and that the connection fits the
 * device's mode. Candidates come from ConnectableDevices. A device counts as connected when any of
 * its child slot sockets has a slot-socket master. Connected autonomous devices are reported.
 * Connected non-autonomous devices are then checked for matching connection types on both ends.
 * Unconnected autonomous devices pass, and unconnected non-autonomous devices are reported as not
 * connected to any device.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Linq;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;

namespace Prisarix.OPS.CheckModule
{
    internal sealed class Ops13Check : CaeBaseCheck
    {
        public Ops13Check(IAcadNet net) : base(net)
        {
            Text = OpsCoreLocalizationDictionary.ПодсоединенияОбъектов.GetLocalizedString();
            NameOfCheck = OpsCoreLocalizationDictionary.ПроверкаПодсоединенияОбъектов.GetLocalizedString();
        }

        protected override void Check()
        {
            foreach (IOpsDevice device in ConnectableDevices)
            {
                if (CheckObjectConnection(device))
                {
                    // For an autonomous device, being connected is itself the error, and such a
                    // device is never counted as a success.
                    if (device.GetAutonomousMode())
                    {
                        ReportAutonomousDeviceConnectedToDevice(device);
                        continue;
                    }
                    // On a mismatch the helper has already recorded the errors, so the device is
                    // only skipped here.
                    if (!CheckWireAndWirelessConnection(device))
                        continue;
                    ++CountSuccObject;
                    continue;
                }
                // Unconnected autonomous devices are the expected case and count as successes.
                if (device.GetAutonomousMode())
                {
                    ++CountSuccObject;
                    continue;
                }

                CaeCheckErrorObj checkErrorObj = new(string.Format(OpsCoreLocalizationDictionary.Устройство__0__НеПодключеноНиКОдномуИзУстройств.GetLocalizedString(), device.Label));
                checkErrorObj.AddErrorObj(device);
                ErrorList.Add(checkErrorObj);
                ++CountErrorObject;
            }
        }

        private void ReportAutonomousDeviceConnectedToDevice(IOpsDevice device)
        {
            // The null guard returns without reporting. From Check it is not reached, because
            // CheckObjectConnection has already found a master.
            var masterSocket = GetMasterSlotSocket(device);
            if (masterSocket is null) return;
            
            CaeCheckErrorObj checkErrorObj;
            checkErrorObj = new(string.Format(
                OpsCoreLocalizationDictionary.АвтономноеУстройство_0_Подключено_к_1.GetLocalizedString(),
                device.Label, masterSocket.Marking));
            checkErrorObj.AddErrorObj(device);
            
            ErrorList.Add(checkErrorObj);
            ++CountErrorObject;
        }

        /// <summary>
        /// The else-if chain adds a device matching several kinds only once. Linear sensor
        /// receivers are excluded from annunciators. The list is rebuilt on every access.
        /// </summary>
        private IList<IOpsDevice> ConnectableDevices
        {
            get
            {
                List<IOpsDevice> devices = new List<IOpsDevice>();
                foreach (IOpsDevice device in AcadNet.Nodes.OfType<IOpsDevice>())
                {
                    if (device is IOpsBusEndDevice)
                        devices.Add(device);
                    else if (device is IOpsAnnunciator && device is not IOpsLinearSensorReceiver)
                        devices.Add(device);
                    else if (device is IOpsExecutiveDevice)
                        devices.Add(device);
                    else if (device is IOpsSystemControlAccessDevice)
                        devices.Add(device);
                    else if (device is IOpsNotifier)
                        devices.Add(device);
                }
                return devices;
            }
        }

        private bool CheckObjectConnection(IAcadObject device)
        {
            return GetMasterSlotSocket(device) is not null;
        }

        /// <summary>
        /// Returns the master of the first child socket, in GetChildren order, whose master is a
        /// slot socket, or null when there is none.
        /// </summary>
        private IOpsSlotSocket GetMasterSlotSocket(IAcadObject device)
        {
            foreach (IOpsSlotSocket socket in device.GetChildren<IOpsSlotSocket>())
            {
                if (socket.Master is IOpsSlotSocket masterSocket)
                    return masterSocket;
            }
            return null;
        }

        /// <summary>
        /// Compares the connection type of every child socket with that of its master. Each
        /// mismatched socket adds its own error and bumps the error count, so one device may
        /// produce several errors. Sockets without a slot-socket master are ignored. Returns false
        /// if any socket mismatched.
        /// </summary>
        private bool CheckWireAndWirelessConnection(IOpsDevice device)
        {
            List<IOpsSlotSocket> list = device.GetChildren<IOpsSlotSocket>();
            bool isCorrect = true;
            foreach (IOpsSlotSocket socket in list)
            {
                if (socket.Master is IOpsSlotSocket master && master.ConnectionType != socket.ConnectionType)
                {
                    isCorrect = false;
                    CaeCheckErrorObj checkErrorObj = new(string.Format(
                        OpsCoreLocalizationDictionary.ПроводноеБеспроводноеПодключениеУстройство_0_Подключено_к_1.GetLocalizedString(),
                        device.Label, master.Marking));
                    checkErrorObj.AddErrorObj(device);
                    ErrorList.Add(checkErrorObj);
                    ++CountErrorObject;
                }
            }
            return isCorrect;
        }
    }
}
