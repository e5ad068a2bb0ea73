/*
 * Extension methods that edit a bus box's contents: its contact groups and the serve-train items
 * inside its serve-trains container. New children are created through the box net's object factory
 * on the box's paper id, filled from a dialog result, then attached with AddChild. Serve trains
 * are deduplicated by the socket's AcId, and after a contact group or serve item is added or
 * deleted, the box image is refreshed by the caller or by this code.
 */
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.Devices.BoxStuff;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.Platform.FormExtension;
using System.Collections.Generic;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;
using Prisarix.OPS.Impl;

namespace Prisarix.OPS.Static
{
    public static class OpsBoxMethods
    {
        /// <summary>
        /// Returns the sockets of serve items whose socket reference resolves; an empty list comes
        /// back when the box has no serve-trains container.
        /// </summary>
        public static List<IOpsSlotSocket> GetServeSocketList(this IOpsBusBox busBox)
        {
            var res = new List<IOpsSlotSocket>();
            var serveTrainsContainer = busBox.GetChild<IOpsBoxServeTrainsContainer>();
            if (serveTrainsContainer is null)
            {
                return res;
            }

            foreach (var item in serveTrainsContainer.GetChildren<IOpsBoxTrainServeItem>())
            {
                if (item.SlotSocketRef.RefObject is null)
                {
                    continue;
                }

                res.Add(item.SlotSocket);
            }

            return res;
        }

        /// <summary>
        /// Returns null when the dialog is not confirmed, when no contacts were chosen, or when the
        /// factory does not yield a contact group; otherwise the new group is already attached to
        /// the box.
        /// </summary>
        public static IOpsBoxContactGroup ShowCreateContactGroupForm(this IOpsBusBox busBox, out int selectedWire)
        {
            selectedWire = -1;
            List<IOpsBoxContact> contactGroups;
            using (var form = new CreateNewContactGroup(busBox))
            {
                if (form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != DialogResult.OK)
                {
                    return null;
                }

                contactGroups = form.GetSelectedContacts();
            }

            if (contactGroups.Count == 0)
            {
                return null;
            }
            // Created on the box's own paper id, so the group lives alongside the box.
            var contactGroup = busBox.Net.ObjectFactory.CreateDo(typeof(OpsBoxContactGroup), busBox.AcId.paperId) as IOpsBoxContactGroup;
            if (contactGroup is null)
            {
                return null;
            }
            // Each chosen contact is copied into a fresh OpsBoxContact; side A fills ABoxContacts
            // and any other side fills BBoxContacts, so a second entry for the same side replaces
            // the first.
            foreach (var item in contactGroups)
            {
                var boxCont = new OpsBoxContact();
                boxCont.Contacts.AddRange(item.Contacts);
                boxCont.ContactSide = item.ContactSide;
                if (boxCont.ContactSide == OpsBoxLinkContactSide.A)
                {
                    contactGroup.ABoxContacts = boxCont;
                }
                else
                {
                    contactGroup.BBoxContacts = boxCont;
                }
            }

            // With exactly two entries, for example one A and one B, the cable routing is set to
            // Calculated; a single entry keeps the group's default routing.
            if (contactGroups.Count == 2)
            {
                contactGroup.BoxCableRouting = OpsBoxCableRoutingEnum.Calculated;
            }

            // The title is updated before the group is attached to the box.
            contactGroup.UpdateTitle();
            busBox.AddChild(contactGroup);
            return contactGroup;
        }

        /// <summary>
        /// Updates the image and links the structure form only when a group was actually created.
        /// </summary>
        public static void AddNewContactGroup(this IOpsBusBox busBox, Form structureForm)
        {
            var contactGroup = busBox.ShowCreateContactGroupForm(out var selectedWire);
            if (contactGroup is null)
            {
                return;
            }

            busBox.UpdateImage();
            contactGroup.StructureForm = structureForm;
        }

        /// <summary>
        /// For each contact of the given group, finds the other groups that have a contact on the
        /// opposite side containing those wires. A group is added once per match, so it can appear
        /// several times. For example, if group G has A contacts {1,2} and group H has B contacts
        /// {2}, then H is returned when ContainsContact reports a match.
        /// </summary>
        public static List<IOpsBoxContactGroup> GetOpositeGroups(this IOpsBusBox busBox, IOpsBoxContactGroup contactGroup)
        {
            var result = new List<IOpsBoxContactGroup>();
            var contactGr = contactGroup.GetContacts();
            foreach (var itemCont in contactGr)
            {
                var contactSide = itemCont.ContactSide == OpsBoxLinkContactSide.A ? OpsBoxLinkContactSide.B : OpsBoxLinkContactSide.A;
                var otherGroups = busBox.GetChildren<IOpsBoxContactGroup>();
                foreach (var item in otherGroups)
                {
                    if (item == contactGroup)
                    {
                        continue;
                    }

                    var itemGr = item.GetContacts();
                    foreach (var itemContact in itemGr)
                    {
                        if (itemContact.ContactSide != contactSide)
                        {
                            continue;
                        }

                        if (itemCont.ContainsContact(itemContact.Contacts))
                        {
                            result.Add(item);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Does nothing when the socket has a master, when the box has no serve-trains container,
        /// or when a serve item for a socket with the same AcId already exists.
        /// </summary>
        public static void AddServeTrain(this IOpsBusBox busBox, IOpsSlotSocket socket)
        {
            if (socket.Master != null)
            {
                return;
            }

            var serveTrainsContainer = busBox.GetChild<IOpsBoxServeTrainsContainer>();
            if (serveTrainsContainer is null)
            {
                return;
            }

            foreach (var item in busBox.GetServeSocketList())
            {
                if (socket.AcId == item.AcId)
                {
                    return;
                }
            }

            var serveItem = busBox.Net.ObjectFactory.CreateDo(typeof(OpsBoxTrainServeItem), busBox.AcId.paperId) as IOpsBoxTrainServeItem;
            if (serveItem is null)
            {
                return;
            }

            serveItem.SlotSocketRef.RefObject = socket;
            // The title joins the socket's parent title and the socket title, for example "Rack 1:
            // Slot 3".
            serveItem.TitleName = socket.ParentObject.TitleName + ": " + socket.TitleName;
            serveTrainsContainer.AddChild(serveItem);
        }

        /// <summary>
        /// A contact group is deleted through its own Delete; any other object is deleted only if
        /// it is a serve item, and the image is refreshed in every case.
        /// </summary>
        public static void DeleteObject(this IOpsBusBox busBox, IAcadObject delObj)
        {
            if (delObj is IOpsBoxContactGroup group)
            {
                group.Delete();
                busBox.UpdateImage();
                return;
            }

            (delObj as IOpsBoxTrainServeItem)?.Delete();
            busBox.UpdateImage();
        }

        /// <summary>
        /// Lets the user pick a socket from the bank devices and adds it as a serve train through
        /// the socket overload, which rejects duplicates.
        /// </summary>
        public static void AddServeTrain(this IOpsBusBox busBox)
        {
            var serveTrainsContainer = busBox.GetChild<IOpsBoxServeTrainsContainer>();
            if (serveTrainsContainer is null)
            {
                return;
            }

            var wobCOll = CwPlatform.ResolveNotNull<IWoBankCollection>();
            // The bank is loaded before it is queried; the device ids are then collected from
            // three bank type codes in turn.
            wobCOll.LoadBank();

            var res = new List<GlobalId>();
            wobCOll.GetBankColl(out var resV4, 5007);
            res.AddRange(resV4);
            wobCOll.GetBankColl(out var resV5, 5022);
            res.AddRange(resV5);
            wobCOll.GetBankColl(out var resVq, 5033);
            res.AddRange(resVq);


            var net = serveTrainsContainer.Net;
            var devices = new List<IOpsDevice>();
            foreach (var itemGlob in res)
            {
                // Ids that do not open as IOpsDevice in the container's net are skipped.
                if (net.OpenObject(itemGlob) is IOpsDevice device)
                {
                    devices.Add(device);
                }
            }

            using (var form = new OpsServeTrainSelectionForm())
            {
                // Passes the ids of sockets already in use so that the form can show which ones
                // are taken.
                form.SetData(devices, GetUsedSocket(serveTrainsContainer));
                if (form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != DialogResult.OK)
                {
                    return;
                }

                busBox.AddServeTrain(form.SelectedSocket);
            }
        }

        /// <summary>
        /// Collects the AcIds of the sockets referenced by the container's serve items, skipping
        /// items whose reference does not resolve.
        /// </summary>
        public static List<GlobalId> GetUsedSocket(this IOpsBoxServeTrainsContainer container)
        {
            var result = new List<GlobalId>();
            var children = container.GetChildren<IOpsBoxTrainServeItem>();
            foreach (var item in children)
            {
                if (item.SlotSocketRef.RefObject is null)
                {
                    continue;
                }

                result.Add(item.SlotSocket.AcId);
            }

            return result;
        }
    }
}
