/*
 * Runs a modal wizard that lets the user pick an orderable control device, a slot socket and an
 * optional slave device, and then renumbers the train order of the devices connected to that slot.
 * CreateOrder and CreateEquipOrder each load a fresh net, fill the form with every IEquipOrderable
 * node, restore earlier picks from stored ids, and reopen the dialog after each handled button
 * until CLOSE. Three GlobalId values outlive each dialog round and each call, because the
 * component instance holds them. They are the device id, the tree item and the slave id, and
 * ResetWizard clears all three.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db;
using static Prisarix.OPS.Interfaces.Gui.GuiGate;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.NotifierAlarm;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using static Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;

namespace Prisarix.OPS.Module {
    [Component]
    public sealed class OpsCreateEquipOrder : IOpsCreateEquipOrder {
        private readonly ICaeObjectHighlightService _caeObjectHighlightService;
        private readonly IScaledSelectionService _scaledSelectionService;
        private readonly IDialogStack _dialogStack;
        private readonly IAcadNetFactory _netFactory;
        /// <summary>
        /// Each dependency is checked before any field is assigned, so a null argument throws and
        /// leaves no half-built instance.
        /// </summary>
        public OpsCreateEquipOrder(ICaeObjectHighlightService caeObjectHighlightService,
            IScaledSelectionService scaledSelectionService, IDialogStack dialogStack, IAcadNetFactory netFactory) {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            Guard.ThrowIf.Argument.IsNull(caeObjectHighlightService, nameof(caeObjectHighlightService));
            Guard.ThrowIf.Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));
            _caeObjectHighlightService = caeObjectHighlightService;
            _scaledSelectionService = scaledSelectionService;
            _dialogStack = dialogStack;
            _netFactory = netFactory;
        }

        /// <summary>
        /// A new net is created and loaded on every call, so objects are reopened by id rather than
        /// kept from an earlier session.
        /// </summary>
        public void CreateOrder() {
            IAcadNet net = _netFactory.NewNet();
            net.Load();
            MakeOrder(net);
        }

        private void MakeOrder(IAcadNet net) {
            // Each action handler runs between two showings of the dialog, and the loop shows it
            // again afterwards. RESET_SLAVE and CLOSE do no work here, and only CLOSE ends the
            // loop; the using block disposes the form on exit.
            using (OpsCreateEquipOrderFullForm form = new OpsCreateEquipOrderFullForm(this)) {
                form.SetControlDevices(GetControlDevices(net));
                LoadPreviousState(form, net);
                do {
                    form.ShowDialogOnOwner(_dialogStack);
                    switch (form.FormResult) {
                        case OpsCreateEquipOrderFullForm.DlgResult.CHOOSE_DEVICE:
                            ChooseDevice(net, form);
                            break;
                        case OpsCreateEquipOrderFullForm.DlgResult.CHOOSE_SLAVE:
                            ChooseSlave(net, form);
                            break;
                        case OpsCreateEquipOrderFullForm.DlgResult.CREATE_ORDER:
                            CreateOrderFromSlaveDevice(net);
                            break;
                        case OpsCreateEquipOrderFullForm.DlgResult.RESET_SLAVE:
                            break;
                        case OpsCreateEquipOrderFullForm.DlgResult.CLOSE:
                            break;
                    }
                }
                while (form.FormResult != OpsCreateEquipOrderFullForm.DlgResult.CLOSE);
            }
        }

        /// <summary>
        /// Does nothing unless the stored tree item opens as a live slot socket.
        /// </summary>
        private void CreateOrderFromSlaveDevice(IAcadNet net) {
            IAcadObject obj = net.OpenObject(PrevSelectedItemInTree);
            if (!(obj is IOpsSlotSocket slot)) {
                return;
            }

            if (!slot.IsObjectAlive) {
                return;
            }
            // The master devices are the parents of the slot's slave slots, kept in the order
            // GetSlaveSlotsByNumber returns them.
            List<IAcadObject> masterDevices = slot.GetSlaveSlotsByNumber().Select((slaveSlot => slaveSlot.ParentObject)).ToList();
            List<IAcadObject> selectedDevices = new List<IAcadObject>();
            IAcadObject slaveDevice = net.OpenObject(SlaveDeviceId);
            // A slave that no longer exists is treated as if none had been chosen.
            if ((slaveDevice != null) && !slaveDevice.IsObjectAlive) {
                slaveDevice = null;
            }
            List<IAcadObject> nonSelectedDevices;
            if (slaveDevice != null) {
                // The list is split after the slave. With A,B,C,D and slave B (index 1), the
                // selected part is [A,B] and the rest is [C,D]. If the slave is not in the list,
                // IndexOf gives -1, so the selected part is empty and the rest is the whole list.
                selectedDevices = masterDevices.GetRange(0, masterDevices.IndexOf(slaveDevice)+1);
                nonSelectedDevices = masterDevices.GetRange(masterDevices.IndexOf(slaveDevice)+1, masterDevices.Count - masterDevices.IndexOf(slaveDevice) - 1);
            }
            else {
                // Here the rest is the same list object as masterDevices, so a removal below also
                // removes the entry from masterDevices.
                nonSelectedDevices = masterDevices;
            }

            // Highlights the slot, shows the devices up to the slave as true objects and the rest
            // as friend objects. The highlight stays on during the pick and is cleared at the end.
            _caeObjectHighlightService.AddMainObject(
                slot.MainAcadNodeOwner.AcId);
            List<GlobalId> objStructIds = selectedDevices.Select((devIter) => devIter.MainAcadNodeOwner.AcId).ToList();
            _caeObjectHighlightService.AddTrueObjects(objStructIds);
            objStructIds.Clear();
            objStructIds.AddRange(nonSelectedDevices.Select((devIter) => devIter.MainAcadNodeOwner.AcId));
            _caeObjectHighlightService.AddFriendObjects(objStructIds);
            // Numbering starts at 1, or right after the socket of the last selected device. If
            // that socket has train 3, new picks start at 4.
            int trainNum = 1;
            int offset = 0;
            if (selectedDevices.Count > 0) {
                if (selectedDevices.Last() is IPortMaster portMaster) {
                    IOpsSlotSocket targetSlotSocket = GetConnectedSlotSocket(portMaster, slot);
                    if (targetSlotSocket != null) {
                        trainNum = targetSlotSocket.TrainNumber + 1;
                    }
                }
            }
            // Each picked object is reduced to devices, and the first matching type wins. A linear
            // complex gives its sensor, an OPS shell gives its IOpsDevice children and an SCS
            // shell gives its sound amplifiers. A star box gives the hubs whose slot socket refers
            // to this slot, and a plain device gives itself.
            GlobalId[] objIds = _scaledSelectionService.SelectWoSet("\n"+ UserPromt_SelectDeviceForAddToSshs.GetLocalizedString());
            List<IAcadObject> objs = new List<IAcadObject>();
            foreach (GlobalId idIter in objIds) {
                IAcadObject objIter = net.OpenObject(idIter);
                IOpsDevice dev = null;
                if (objIter is IOpsLinearFpsComplex complex) {
                    dev = complex.GetChild<IOpsLinearSensor>();
                }
                else if (objIter is IOpsShell devShell) {
                    objs.AddRange(objIter.GetChildren<IOpsDevice>());
                }else if (objIter is IScsShell scs) {
                    objs.AddRange(objIter.GetChildren<IOpsSoundAmplifier>());
                }else if (objIter is IOpsStarBox sb) {
                    objs.AddRange(sb.GetChildren<IOpsStarBoxSlotSocketHub>()
                        .Where((hub) => hub.SlotSocket.RefObject == slot));
                }else if (objIter is IOpsDevice iOpsDevice) {
                    dev = objIter as IOpsDevice;
                }
                if(dev != null)
                    objs.Add(dev);
            }
            // Only picks that are masters of this slot and have a socket connected to it are
            // numbered, consecutively in pick order. Starting at 4, picks X then Y get 4 and 5,
            // with offset 2. Each numbered device leaves the rest list so it is not shifted again.
            foreach (IAcadObject objIter in objs) {
                if (masterDevices.Contains(objIter)) {
                    if (objIter is IPortMaster portMaster) {
                        IOpsSlotSocket targetSlotSocket = GetConnectedSlotSocket(portMaster, slot);
                        if (targetSlotSocket != null) {
                            if (nonSelectedDevices.Contains(objIter)) {
                                nonSelectedDevices.Remove(objIter);
                            }
                            targetSlotSocket.TrainNumber = trainNum;
                            trainNum++;
                            offset++;
                            targetSlotSocket.SaveMe();
                        }
                    }
                }
            }

            // The remaining devices move down by the number of inserted ones; with offset 2, a
            // socket at train 4 becomes 6. Offset zero means nothing was inserted, so nothing is
            // written.
            if (offset != 0) {
                foreach (var tail in nonSelectedDevices) {
                    if (tail is IPortMaster portMaster) {
                        IOpsSlotSocket tailSlot = GetConnectedSlotSocket(portMaster, slot);
                        if (tailSlot != null) {
                            tailSlot.TrainNumber += offset;
                            tailSlot.SaveMe();
                        }
                    }
                }
            }


            _caeObjectHighlightService.Reset();
        }

        /// <summary>
        /// Returns the first port of the device that is a slot socket whose master has the same
        /// AcId as the given object, or null when none matches.
        /// </summary>
        static IOpsSlotSocket GetConnectedSlotSocket(IPortMaster device, IAcadObject master) {
            return (IOpsSlotSocket) device.PortList.FirstOrDefault((port) => {
                if (port is IOpsSlotSocket socket) {
                    return socket.Master != null && socket.Master.AcId == master.AcId;
                }

                return false;
            });
        }
        /// <summary>
        /// The slot's structure is highlighted only while the user picks, and the highlight is
        /// cleared before any checks. A null id ends the choice.
        /// </summary>
        private void ChooseSlave(IAcadNet net, OpsCreateEquipOrderFullForm form) {
            IOpsSlotSocket slot = net.OpenObject(PrevSelectedItemInTree) as IOpsSlotSocket;
            if (slot == null) {
                return;
            }
            _caeObjectHighlightService.HighlightStructure(
                slot.GetHighlightInfo());
            GlobalId objId = _scaledSelectionService.SelectWo("\n" + UserPromt_SelectControlThatShouldBeConnectedToTrain.GetLocalizedString());
            _caeObjectHighlightService.Reset();
            if (objId.IsNull) {
                return;
            }

            IOpsDevice controllingDevice = net.OpenObject(objId) as IOpsDevice;
            // For a shell, one of its devices is chosen against the slot's slave sockets.
            if (controllingDevice is IOpsShell devShell) {
                controllingDevice = devShell.SelectDevice<IOpsDevice>(slot.GetSlaveSockets());
            }

            if (controllingDevice == null) {
                return;
            }
            // The device is accepted only if one of the slot's slave sockets belongs to it.
            // Otherwise the stored slave is left unchanged.
            if (!slot.GetSlaveSockets().Any((slotIter=> slotIter.ParentObject == controllingDevice))) {
                return;
            }
            SlaveDeviceId = controllingDevice.MainAcadNodeOwner.AcId;
            form.SetSlaveDevice(controllingDevice);
        }

        /// <summary>
        /// Restores the form only when the stored device id opens as a live IEquipOrderable. A
        /// missing or dead slave is passed as null.
        /// </summary>
        private void LoadPreviousState(OpsCreateEquipOrderFullForm form, IAcadNet net) {
            if (_prevDevId.IsNull) {
                return;
            }

            IEquipOrderable device = net.OpenObject(_prevDevId) as IEquipOrderable;
            if (device == null) {
                return;
            }

            if (!device.IsObjectAlive) {
                return;
            }
            IOpsDevice slave = net.OpenObject(SlaveDeviceId) as IOpsDevice;
            if ((slave != null) && !slave.IsObjectAlive) {
                slave = null;
            }
            form.SelectDevice(device, PrevSelectedItemInTree, slave);
        }

        /// <summary>
        /// Picking the already stored device skips SelectDevice entirely. The stored id is the
        /// orderable's own id, so picking its shell again does select it anew.
        /// </summary>
        private void ChooseDevice(IAcadNet net, OpsCreateEquipOrderFullForm form) {
            GlobalId id = _scaledSelectionService.SelectWo("\n"+UserPromt_SelectControlThatShouldBeConnectedToTrain.GetLocalizedString());
            if (_prevDevId == id) {
                return;
            }
            SelectMasterDevice(net, form, id);
        }
        /// <summary>
        /// A shell gives its IEquipOrderable child, and any other object is used only if it is
        /// orderable itself. The device's id is stored, not the picked id.
        /// </summary>
        void SelectMasterDevice(IAcadNet net, OpsCreateEquipOrderFullForm form, GlobalId id) {
            IAcadObject obj = net.OpenObject(id);
            IEquipOrderable device;
            if (obj is IOpsShell or IScsShell) {
                device = obj.GetChild<IEquipOrderable>();
            }
            else {
                device = obj as IEquipOrderable;
            }
            if (device == null) {
                return;
            }
            form.SelectDevice(device);
            _prevDevId = device.AcId;
        }
        public void CreateEquipOrder(GlobalId id) {
            IAcadNet net = _netFactory.NewNet();
            net.Load();
            using (OpsCreateEquipOrderFullForm form = new OpsCreateEquipOrderFullForm(this)) {
                form.SetControlDevices(GetControlDevices(net));
                // Clearing the stored device makes LoadPreviousState return at once, so the given
                // id becomes the only preselection. The tree item and slave ids are kept.
                _prevDevId = default(GlobalId);
                LoadPreviousState(form, net);
                SelectMasterDevice(net, form, id);
                do {
                    form.ShowDialogOnOwner(_dialogStack);
                    switch (form.FormResult) {
                        case OpsCreateEquipOrderFullForm.DlgResult.CHOOSE_DEVICE:
                            ChooseDevice(net, form);
                            break;
                        case OpsCreateEquipOrderFullForm.DlgResult.CHOOSE_SLAVE:
                            ChooseSlave(net, form);
                            break;
                        case OpsCreateEquipOrderFullForm.DlgResult.CREATE_ORDER:
                            CreateOrderFromSlaveDevice(net);
                            break;
                        case OpsCreateEquipOrderFullForm.DlgResult.RESET_SLAVE:
                            break;
                        case OpsCreateEquipOrderFullForm.DlgResult.CLOSE:
                            break;
                    }
                }
                while (form.FormResult != OpsCreateEquipOrderFullForm.DlgResult.CLOSE);
            }
            
        }

        /// <summary>
        /// After this call the next LoadPreviousState restores nothing and order creation finds no
        /// tree item.
        /// </summary>
        public void ResetWizard() {
            _prevDevId = default(GlobalId);
            PrevSelectedItemInTree = default(GlobalId);
            SlaveDeviceId = default(GlobalId);
        }
        /// <summary>
        /// Every orderable node in the loaded net fills the form's device list.
        /// </summary>
        IReadOnlyList<IEquipOrderable> GetControlDevices(IAcadNet net) {
            return net.GetNodes<IEquipOrderable>();
        }

        /// <summary>
        /// These ids can be read only inside this class, while other code in the assembly can set
        /// them.
        /// </summary>
        internal GlobalId PrevSelectedItemInTree { private get; set; }
        GlobalId _prevDevId;
        internal GlobalId SlaveDeviceId { private get; set; }
        

        /// <summary>
        /// Records the device id without touching the form, so the next restore or ChooseDevice
        /// comparison uses it.
        /// </summary>
        internal void SelectNewDevice(IEquipOrderable device) {
            _prevDevId = device.AcId;
        }
    }
}
