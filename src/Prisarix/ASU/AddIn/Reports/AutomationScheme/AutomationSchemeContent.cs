/*
 * Builds the sections of an automation scheme report from the elements of a scheme part. Nodes
 * that share a template are grouped, and then split again so that nodes whose signals carry
 * different actions end up in separate groups. Each resulting group is drawn from its first node.
 * Standalone nodes form their own groups, one device per node. The report settings choose the
 * layout: either one section for each type group plus a final section for standalone groups, or
 * one section for each division element. Loop connections are dropped before anything is counted
 * or drawn.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.SchemeParts;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

public static class AutomationSchemeContent
{
    /// <summary>
    /// Any Sheets value other than ByDivisionElement falls back to the by-type layout.
    /// </summary>
    public static ImmutableArray<SchemeSection> AutomationSchemeSections(this AsuProjectModel model, SchemePart part, IAutomationSchemeSettings settings)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(part, nameof(part));
        Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));

        var content = new Content(model, settings.Caption);
        return settings.Sheets switch
        {
            AutomationSchemeSheets.ByDivisionElement => content.ByElement(part.Elements),
            _ => content.ByType(part.Elements)
        };
    }

    /// <summary>
    /// Used everywhere a node's connections are read, so loop connections never reach grouping,
    /// keys or signal lists.
    /// </summary>
    static ImmutableArray<DeviceConnection> ProcessSignals(DbAsuNodeInstance node)
        => NodeConnections.Connections(node).RemoveAll(static signal => signal.IsLoop);

    static bool InCabinet(DeviceConnection signal) => UnitInstallation.IsMountedInCabinet(signal.Unit);

    static int? SignTypeOf(DeviceConnection signal) => StandaloneDeviceKind.SignType(signal.Device);

    /// <summary>
    /// Titles follow the display order of the needs, with repeats removed. The map gives each
    /// connection its port kind, and Signals looks up every drawn signal in it, so it must be built
    /// from the same connections that are drawn.
    /// </summary>
    static (ImmutableArray<string> Titles, Dictionary<DeviceConnection, PortKind> KindOf) KindsOf(ImmutableArray<DeviceConnection> signals)
    {
        var needs = ConnectionNeedDisplayExtensions.InDisplayOrder(ConnectionNeed.Of(signals));
        var kindOf = needs.SelectMany(need => need.Connections.Select(signal => (Signal: signal, Kind: need.Kind)))
            .ToDictionary(pair => pair.Signal, pair => pair.Kind);
        var titles = needs.Select(need => need.Kind.Title).Distinct().ToImmutableArray();
        return (titles, kindOf);
    }

    sealed class Content
    {
        readonly AsuProjectModel _model;
        readonly AutomationSchemeCaption _caption;

        public Content(AsuProjectModel model, AutomationSchemeCaption caption)
        {
            Guard.ThrowIf.Argument.IsNull(model, nameof(model));
            Guard.ThrowIf.Argument.IsNull(caption, nameof(caption));
            _model = model;
            _caption = caption;
        }

        public ImmutableArray<SchemeSection> ByType(ImmutableArray<PartElement> elements)
        {
            var devices = elements.SelectMany(element => element.Nodes);
            // Element id 0 is passed because type groups here merge nodes from every element. Each
            // group becomes its own untitled section.
            var all = ImmutableArray.ToImmutableArray(Types(devices, 0).Select(group => new SchemeSection(string.Empty, ImmutableArray.Create(group))));
            // Standalone groups are titled by their element and gathered into one trailing
            // section. Elements without standalone signals yield null and are filtered out.
            var standalone = ImmutableArray.ToImmutableArray(elements.Select(element => Standalone(element.Nodes, CabinetNames.ElementTitle(_model, element.Element))).OfType<SchemeGroup>());
            return standalone.IsEmpty ? all : all.Add(new SchemeSection(string.Empty, standalone));
        }

        public ImmutableArray<SchemeSection> ByElement(ImmutableArray<PartElement> elements)
        {
            var sections = ImmutableArray.CreateBuilder<SchemeSection>();
            foreach (var (element, nodes) in elements)
            {
                // Type groups carry the element's DbId in their device keys. The element's
                // standalone group, if any, is appended untitled, and elements that yield no
                // groups add no section.
                var groups = ImmutableArray.ToImmutableArray(Types(nodes, element.DbId));
                var standalone = Standalone(nodes, string.Empty);
                if (standalone is not null) groups = groups.Add(standalone);
                if (!groups.IsEmpty) sections.Add(new SchemeSection(CabinetNames.ElementTitle(_model, element), groups));
            }
            return sections.ToImmutable();
        }

        IEnumerable<SchemeGroup> Types(IEnumerable<DbAsuNodeInstance> nodes, int elementId)
        {
            // Nodes without a template are skipped. The rest are grouped by template id, and each
            // group is then split by action pattern before being turned into a scheme group.
            return nodes
                .Where(node => node.Template is not null)
                .GroupBy(node => node.Template?.DbId)
                .SelectMany(type => ByActions(type))
                .Select(group => Type(group, elementId))
                .OfType<SchemeGroup>();
        }

        /// <summary>
        /// Keeps the groups in the order their patterns first appear. Each node is compared with
        /// every group found so far. For example, with nodes N1, N2, N3 where N2's actions differ
        /// only in Id from N1's and N3 has an extra action, the result is [N1, N2] and [N3].
        /// </summary>
        ImmutableArray<ImmutableArray<DbAsuNodeInstance>> ByActions(IEnumerable<DbAsuNodeInstance> nodes)
        {
            var groups = new List<(ImmutableArray<ImmutableArray<SchemeAction>> Actions, ImmutableArray<DbAsuNodeInstance>.Builder Nodes)>();
            foreach (var node in nodes)
            {
                var actions = ImmutableArray.ToImmutableArray(ProcessSignals(node).Select(ActionsOf));
                var index = groups.FindIndex(group => group.Actions.Length == actions.Length
                    && group.Actions.Zip(actions, SameLook).All(same => same));
                if (index < 0)
                {
                    groups.Add((actions, ImmutableArray.CreateBuilder<DbAsuNodeInstance>()));
                    index = groups.Count - 1;
                }
                groups[index].Nodes.Add(node);
            }
            return ImmutableArray.ToImmutableArray(groups.Select(group => group.Nodes.ToImmutable()));
        }

        /// <summary>
        /// Compares action lists element by element after copying the other action's Id into this
        /// one. Two actions therefore match when everything but the source row id is equal.
        /// </summary>
        static bool SameLook(ImmutableArray<SchemeAction> x, ImmutableArray<SchemeAction> y)
            => x.Length == y.Length
                && x.Zip(y, (one, other) => one with { Id = other.Id } == other).All(same => same);

        SchemeGroup? Type(ImmutableArray<DbAsuNodeInstance> nodes, int elementId)
        {
            // The first node stands for the whole group; the other nodes only contribute their
            // names to the designation.
            var node = nodes[0];
            var signals = ProcessSignals(node);
            if (node.Template is not { } template || signals.IsEmpty) return null;
            var (titles, kindOf) = KindsOf(signals);
            var masks = _model.Marking.Masks;
            // Only groups with actions get the node id in their device keys, so type groups with
            // and without actions get different keys.
            var lead = signals.Any(signal => ActionsOf(signal).Any()) ? node.DbId : 0;
            // Connections are merged into one device per UnitIndex, and the position, name,
            // cabinet flag and sign type come from the unit's first connection.
            var devices = ImmutableArray.ToImmutableArray(signals.GroupBy(signal => signal.UnitIndex).Select(unit => new SchemeDevice(
                SchemeDeviceKey.OfUnit(elementId, template.DbId, unit.First().Unit.UnitId, lead),
                unit.First().DevicePosition,
                ElementNames.Of(unit.First().Device),
                InCabinet(unit.First()),
                SignTypeOf(unit.First()),
                Signals(ImmutableArray.ToImmutableArray(unit), signal => signal.PositionTagBy(masks), kindOf))));
            // Instance names of all grouped nodes are compressed into ranges and inserted into the
            // localized format.
            var designation = string.Format(AsuAddinLocalizationDictionary.ДляКомплексов_0_.GetLocalizedString(),
                NameRanges.Of(ImmutableArray.ToImmutableArray(nodes.Select(node => node.InstanceName))));
            return new SchemeGroup(template.DisplayTitle(), designation, devices, titles);
        }

        SchemeGroup? Standalone(ImmutableArray<DbAsuNodeInstance> nodes, string title)
        {
            // Only standalone nodes that still have signals after loops are removed become
            // devices.
            var devices = ImmutableArray.ToImmutableArray(nodes.Where(node => node.IsStandalone).Select(node => (Device: node, Signals: ProcessSignals(node))).Where(device => !device.Signals.IsEmpty));
            if (devices.IsEmpty) return null;
            // Kinds are computed over the signals of all standalone nodes together, so the group
            // shares a single list of titles.
            var (titles, kindOf) = KindsOf(ImmutableArray.ToImmutableArray(devices.SelectMany(device => device.Signals)));
            var masks = _model.Marking.Masks;
            // Each node is its own device, keyed by node id and labelled with its instance name.
            // Element data comes from its first signal.
            var schemeDevices = ImmutableArray.ToImmutableArray(devices.Select(device => new SchemeDevice(
                SchemeDeviceKey.OfNode(device.Device.DbId),
                device.Device.InstanceName,
                ElementNames.Of(device.Signals[0].Device),
                InCabinet(device.Signals[0]),
                SignTypeOf(device.Signals[0]),
                Signals(device.Signals, signal => signal.TagBy(masks), kindOf))));
            return new SchemeGroup(title, string.Empty, schemeDevices, titles);
        }

        ImmutableArray<SchemeSignal> Signals(ImmutableArray<DeviceConnection> signals, Func<DeviceConnection, string> tagOf, IReadOnlyDictionary<DeviceConnection, PortKind> kindOf)
            => ImmutableArray.ToImmutableArray(signals.Select((signal, index) =>
            {
                var train = signal.Connection.TrainId;
                // The place counts earlier signals on the same train, giving a 1-based order
                // within each train; for trains A, B, A the keys are (A,1), (B,1), (A,2).
                var place = signals.Take(index).Count(other => other.Connection.TrainId == train);
                var caption = CaptionOf(signal);
                return new SchemeSignal(
                    new SchemeSignalKey(train, place + 1),
                    caption.Length == 0 ? tagOf(signal) : caption,
                    SchemeKind.Of(kindOf[signal])) { Actions = ActionsOf(signal) };
            }));

        /// <summary>
        /// Held actions with blank designations are dropped and the rest are trimmed. The device
        /// name is empty when the action has no device record, and the held row's DbId becomes the
        /// action Id, which SameLook ignores.
        /// </summary>
        ImmutableArray<SchemeAction> ActionsOf(DeviceConnection signal)
            => ImmutableArray.ToImmutableArray(_model.SignalActions.HeldActionsOf(signal)
                .Where(held => !string.IsNullOrWhiteSpace(held.Action.Designation))
                .Select(held => new SchemeAction(held.Action.Designation.Trim(), held.Action.Place, held.Action.Device?.Record is { } record ? ElementNames.Of(record) : string.Empty, held.Row.DbId)));

        /// <summary>
        /// The caption comes from the signal's text together with the signal-type text of its port
        /// kind.
        /// </summary>
        string CaptionOf(DeviceConnection signal)
            => _caption.Of(_model.SignalTexts.TextOf(signal), PortKind.Of(signal.Connection.ConnectionType()).SignalTypeText);
    }
}
