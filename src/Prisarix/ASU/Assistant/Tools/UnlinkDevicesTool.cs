/*
 * Removes links between project devices. It resolves the device and an optional partner through
 * LinkedDevices and narrows the device's links by partner and by the device's own slot. It then
 * unlinks the chosen links one at a time, collecting a description of each. A refusal midway stops
 * the loop and reports what was already unlinked, because earlier removals are not undone.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// Removes links of one device: every link when the own slot is not named, the links at the slot
/// when it is, and only those ending at the named device when one is named too.
/// </summary>
public static class UnlinkDevicesTool
{
    public static UnlinkDevicesResult Run(AssistantContext context, UnlinkDevicesArgs args)
    {
        ThrowIf.Argument.IsNull(context, nameof(context));
        ThrowIf.Argument.IsNull(args, nameof(args));

        var model = context.Model;
        var devices = LinkedDevices.Of(model);
        var device = devices.Find(model, ToolArgs.Required(args.Device, "device"));
        // A blank To or Slot means no filter on that side; when both are given, a link must pass
        // both filters.
        var other = string.IsNullOrWhiteSpace(args.To) ? null : devices.Find(model, args.To);
        // The slot is resolved against the named device, so the filter compares slot ids at that
        // device's own end of each link.
        int? slotId = string.IsNullOrWhiteSpace(args.Slot) ? null : devices.SlotOf(device, args.Slot).Id;
        var chosen = devices.Network.LinksOf(device.Key).Where(link =>
            (other is null || link.OtherThan(device.Key).Device == other.Key) &&
            (slotId is null || link.EndAt(device.Key).SlotId == slotId)).ToImmutableArray();
        // When nothing matches, not_found carries a description of every link of the device, so
        // the caller can pick one that exists.
        if (chosen.IsEmpty)
            throw new ToolFailure("not_found", devices.AddressOf(device.Key) + " has no such link",
                devices.Network.LinksOf(device.Key).Select(link => devices.LinkOf(link, device.Key)).ToImmutableArray());

        var unlinked = ImmutableArray.CreateBuilder<string>();
        foreach (var link in chosen)
        {
            // Described before the unlink, while the link can still be read.
            var to = devices.LinkOf(link, device.Key);
            if (!model.DeviceLinks.Unlink(link.Row))
                throw new ToolFailure("refused",
                    "The project kept the link " + to + (unlinked.Count == 0
                        ? string.Empty : "; unlinked before it: " + string.Join(", ", unlinked)));
            unlinked.Add(to);
        }
        return new UnlinkDevicesResult(unlinked.ToImmutable());
    }
}
