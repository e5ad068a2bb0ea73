/*
 * Lists every device in the project's link network with its address, its database name and its
 * slots. For each slot, it shows the far end of every link attached there.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Tools
{
    /// <summary>The devices the project places and how their slots are linked.</summary>
    public static class GetLinksTool
    {
        public static GetLinksResult Run(AssistantContext context)
        {
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));

            LinkedDevices v_Devices = LinkedDevices.Of(context.Model);

            return new GetLinksResult(
                v_Devices.Network.Devices.Select(b_Device => View(v_Devices, b_Device)).ToImmutableArray());
        }

        private static LinkDeviceView View(LinkedDevices p_Devices, NetworkDevice p_Device)
        {
            // The database name is null when the network device has no database device.
            return new LinkDeviceView(p_Devices.AddressOf(p_Device.Key), p_Device.Device?.DbName,
                p_Device.Slots.Select(b_Slot => new LinkSlotView(b_Slot.Label, LinkedDevices.KindOf(b_Slot),
                    p_Devices.Network.LinksAt(p_Device.Key, b_Slot.Id)
                        .Select(b_Link => p_Devices.EndOf(b_Link.OtherThan(p_Device.Key))).ToImmutableArray()))
                    .ToImmutableArray());
        }
    }
}
