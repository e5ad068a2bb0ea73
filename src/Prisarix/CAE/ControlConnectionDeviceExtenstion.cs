/*
 * Builds a tree of control-network items. Starting from a device, each of its control connections
 * becomes a cable item under the master device, and the device at the other end becomes a child of
 * that cable. The same routine then runs on that child. One set of visited ports is passed down
 * through every recursive call, so a port reached again by another path is not expanded a second
 * time. The two selector classes pass an object editor's Select call on to a cable object's
 * SelectCustomWire.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Utils;
using Prisarix.SCS;
using Prisarix.Et;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.CAE
{
    public static class ControlConnectionDeviceExtenstion
    {
        public static void BuildControlNet([NotNull] this IControlConnectionDevice masterDevice, IAcadObject device, HashSet<IAcadObject> processedConnections)
        {
            List<ElControlConnection> controlConnections = CwPlatform.ResolveNotNull<IScsControlCableMaster>().GetConnections(device, false);
            // The list is replaced rather than appended to, so calling this again on the same item
            // drops the items built earlier.
            masterDevice.ControlConnections = new List<EtConnNetItem>();
            foreach (ElControlConnection connection in controlConnections)
            {
                if (processedConnections.Contains(connection.Port))
                {
                    continue;
                }

                // The port is recorded before the null checks below, so a port with no slave panel
                // or remote device is also skipped on later visits.
                processedConnections.Add(connection.Port);
                ElControlPanel remoteControl = connection.Port.SlavePanel;
                if (remoteControl == null)
                {
                    continue;
                }

                // Which side is remote depends on direction: from a master port the remote device
                // owns the slave panel, otherwise it owns the port itself.
                IAcadObject remoteDevice = connection.IsMasterPort ? remoteControl.ParentObject : connection.Port.ParentObject;
                if (remoteDevice == null)
                {
                    continue;
                }

                ElGroupControlCable cable = new ElGroupControlCable
                {
                    Text = string.Format(LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.ControlNetCable), DoubleParser.ToString(connection.Port.FullCableLengthPrp, null)),
                    ItemColor = CwColors.DimGray,
                    ItemImage = ObjectLib.WireCommon.Db.Images.ControlNetCable,
                    ItemObject = connection.Port,
                    PropertyObject = connection.Port
                };

                masterDevice.ControlConnections.Add(cable);

                ElGroupControlDevice remoteDeviceItem = new ElGroupControlDevice
                {
                    Text = remoteDevice.GetFullTitleName("."),
                    ItemColor = CwColors.DimGray,
                    ItemImage = remoteDevice.Image,
                    ItemObject = remoteDevice,
                    PropertyObject = remoteDevice
                };

                cable.Children.Add(remoteDeviceItem);

                // The same set is passed down, so the whole traversal shares one visited record,
                // and the child item is filled the same way this item was.
                remoteDeviceItem.BuildControlNet(remoteDevice, processedConnections);
            }
        }
    }

    internal class CustomWireGroupSelector : ISelectObjectEditorSelector
    {
        private readonly ElGroupCable _elGroup; 

        public CustomWireGroupSelector(ElGroupCable elGroup)
        {
            _elGroup = elGroup;
        }

        public object Select()
        {
            // The pick is delegated to the cable object, which returns the chosen wire, or null
            // when it has no group net.
            return _elGroup.SelectCustomWire();
        }
    }

    internal class CustomWireSelector : ISelectObjectEditorSelector
    {
        private readonly Electrica.ElGroupCableArr _elGroup;

        public CustomWireSelector(Electrica.ElGroupCableArr elGroup)
        {
            _elGroup = elGroup;
        }

        public object Select()
        {
            // Delegates the pick to the array object in the same way.
            return _elGroup.SelectCustomWire();
        }
    }
}
