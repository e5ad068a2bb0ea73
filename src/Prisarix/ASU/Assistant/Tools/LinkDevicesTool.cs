using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// The link_devices tool: a link between two devices. When a cable is
/// named and the link starts a new line, that cable is set on the line.
/// </summary>
public static class LinkDevicesTool
{
    /// <summary>
    /// Every check runs before the link is made, so a call that fails on arguments, kinds or slots
    /// leaves the project as it was.
    /// </summary>
    public static LinkDevicesResult Run(AssistantContext context, LinkDevicesArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(args);

        var model = context.Model;
        var device = ToolArgs.Required(args.Device, "device");
        var peer = ToolArgs.Required(args.To, "to");
        // A blank cable name means no cable; a named one is looked up before anything changes, so
        // an unknown cable fails the call up front.
        var cable = string.IsNullOrWhiteSpace(args.Cable)
            ? null
            : LineCables.Find(context.Catalog, args.Cable);

        var devices = LinkedDevices.Of(model);
        var from = devices.Find(model, device);
        var to = devices.Find(model, peer);
        // Both names can find the same device, and a device never links with itself.
        if (from.Key == to.Key)
        {
            throw new ToolFailure("invalid_argument",
                $"{devices.AddressOf(from.Key)} does not link with itself");
        }

        // A blank slot name gives slot id 0, which leaves the slot to the project rather than
        // naming one.
        var fromEnd = new LinkEnd(from.Key, SlotId(devices, from, args.Slot));
        var toEnd = new LinkEnd(to.Key, SlotId(devices, to, args.ToSlot));

        // A device with no kind links with nothing, so an unknown kind is refused like a wrong
        // pairing.
        if (from.Kind is null || to.Kind is null || !from.Kind.LinksWith(to.Kind))
        {
            throw new ToolFailure("refused",
                $"{devices.AddressOf(from.Key)} and {devices.AddressOf(to.Key)} do not link: " +
                "a controller links with a controller or an input-output module");
        }

        if (!model.DeviceLinks.CanLink(fromEnd, toEnd))
        {
            throw NoPair(devices, from, to);
        }

        // The cable is brought before the link, so setting it later works on an object already at
        // hand.
        var chosen = cable?.Bring<IDbObject>();

        // StartedBy reports the lines that making the link starts; only those may take the chosen
        // cable.
        var (link, started) = model.Cables.StartedBy(
            () => model.DeviceLinks.Link(fromEnd, toEnd));

        if (link is null)
        {
            // The pair was checked above, so this is the project refusing
            // what the check did not see.
            throw NoPair(devices, from, to);
        }

        // The line is found by the span of the new link; it can be null when no line holds that
        // span.
        var span = CableSpanKey.OfLink(link);
        var line = model.Cables.Lines().FirstOrDefault(
            candidate => candidate.Spans.Any(each => each.Key == span));

        return new LinkDevicesResult(
            devices.AddressOf(from.Key),
            from.Slot(link.FirstSlotId)?.Label ?? string.Empty,
            devices.AddressOf(to.Key),
            to.Slot(link.SecondSlotId)?.Label ?? string.Empty,
            line?.Head.Marking,
            ChooseCableFor(model, line, started, chosen));
    }

    private static ToolFailure NoPair(
        LinkedDevices devices,
        NetworkDevice from,
        NetworkDevice to) =>
        new(
            "refused",
            $"No free interface or port of {devices.AddressOf(from.Key)} " +
            $"pairs with one of {devices.AddressOf(to.Key)}",
            Slots(devices, from).AddRange(Slots(devices, to)));

    /// <summary>
    /// Sets the given cable on the line, when that line is one the call has
    /// started; <c>null</c> when there is no cable, no line of the call's,
    /// or the project does not take the cable. A refused cable is an
    /// accepted outcome: the line stays as it is.
    /// </summary>
    private static string? ChooseCableFor(
        Prisarix.ASU.Core.ProjectModel.AsuProjectModel model,
        CableLine? line,
        System.Collections.Immutable.ImmutableArray<CableLine> started,
        IDbObject? cable)
    {
        // A cable is set only on a line this call started, so an existing line never has its cable
        // changed by a link that joins it.
        if (cable is null ||
            line is null ||
            started.All(each => each.Key != line.Key))
        {
            return null;
        }

        // SetCable returning false is not a failure: the link stands and the answer simply names
        // no cable.
        return model.Cables.SetCable(ImmutableArray.Create(line.Key), cable)
            ? LineCables.Describe(cable)
            : null;
    }

    /// <summary>
    /// Slot id 0 stands for "any slot", matching the blank slot argument.
    /// </summary>
    private static int SlotId(LinkedDevices devices, NetworkDevice device, string? name) =>
        string.IsNullOrWhiteSpace(name) ? 0 : devices.SlotOf(device, name).Id;

    private static ImmutableArray<string> Slots(LinkedDevices devices, NetworkDevice device) =>
        device.Slots.Select(slot =>
        {
            // Each slot is listed with the devices already linked to it, so a refusal shows which
            // ports are taken and by what.
            var taken = devices.Network.LinksAt(device.Key, slot.Id)
                .Select(link => devices.EndOf(link.OtherThan(device.Key)))
                .ToImmutableArray();

            var state = LinkedDevices.KindOf(slot);

            return $"{devices.EndOf(new LinkEnd(device.Key, slot.Id))} " +
                   $"({(taken.IsEmpty ? state : $"{state}, linked to {string.Join(", ", taken)}")})";
        }).ToImmutableArray();
}
