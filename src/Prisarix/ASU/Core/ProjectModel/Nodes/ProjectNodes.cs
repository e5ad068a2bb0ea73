using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Nodes
{
    /// <summary>
    /// The node rows of a project tree: the nodes, their specification flags and the marks
    /// dealt out within their element.
    /// </summary>
    public sealed class ProjectNodes
    {
        private readonly IProjectStore _store;
        private readonly ProjectTreeCache _tree;
        private readonly ProjectMarksCache _marks;
        private readonly SignalRowsCache _signalRows;

        /// <summary>Binds the nodes to the storage and the caches kept with it.</summary>
        internal ProjectNodes(IProjectStore store, 
                              ProjectTreeCache tree,
                              ProjectMarksCache marks,
                              SignalRowsCache signalRows)
        {
            Guard.ThrowIf.Argument.IsNull(store, nameof(store));
            Guard.ThrowIf.Argument.IsNull(tree, nameof(tree));
            Guard.ThrowIf.Argument.IsNull(marks, nameof(marks));
            Guard.ThrowIf.Argument.IsNull(signalRows, nameof(signalRows));

            _store = store;
            _tree = tree;
            _marks = marks;
            _signalRows = signalRows;
        }

        /// <summary>The nodes of an element, by the element key.</summary>
        public ImmutableArray<DbAsuNodeInstance> NodesOf(DbAsuSystemElement element)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));

            return Tree.NodesOf(element.DbId);
        }

        /// <summary>
        /// The nodes of the element itself and of every element standing within it.
        /// </summary>
        public ImmutableArray<DbAsuNodeInstance> NodesUnder(DbAsuSystemElement element)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));

            return Tree.NodesUnder(element);
        }

        /// <summary>
        /// Adds ‹count› new node rows of a template to an element and numbers them within it.
        /// </summary>
        public ImmutableArray<DbAsuNodeInstance> AddNodes(DbAsuSystemElement element,
                                                          DbAsuNodeTemplate template,
                                                          int count)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(template, nameof(template));

            return AddNodeRows(element,
                               _marks.Current.Node(element, template),
                               count,
                               node => { node.Template = template; });
        }

        /// <summary>
        /// Adds a node of a standalone device. The name and the marks are computed for the kind
        /// of the device.
        /// </summary>
        public DbAsuNodeInstance AddDevice(DbAsuSystemElement element, IDbObject device)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(device, nameof(device));

            return AddDevices(element, device, 1)[0];
        }

        /// <summary>
        /// Adds ‹count› standalone-device rows of the same model standing on site, their names
        /// and marks counted on together.
        /// </summary>
        public ImmutableArray<DbAsuNodeInstance> AddDevices(DbAsuSystemElement element,
                                                            IDbObject device,
                                                            int count)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(device, nameof(device));

            return AddDevices(element, device, count, AsuDeviceInstallation.OnSite);
        }

        /// <summary>
        /// Adds ‹count› standalone-device rows of an 'Installation', marked for the kind of the
        /// device and the installation.
        /// </summary>
        public ImmutableArray<DbAsuNodeInstance> AddDevices(DbAsuSystemElement element,
                                                            IDbObject device,
                                                            int count,
                                                            AsuDeviceInstallation installation)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(device, nameof(device));

            return AddNodeRows(element,
                               DeviceMark(element, device, installation),
                               count,
                               node =>
                               {
                                   node.CatalogObject = device;
                                   node.Installation = installation;
                               });
        }

        /// <summary>
        /// Adds ‹count› rows of a device mounted into a cabinet — the rows go to the element of
        /// the cabinet, and their installation is 'Mounted in a cabinet'.
        /// </summary>
        public ImmutableArray<DbAsuNodeInstance> AddMountedDevices(DbAsuCabinet cabinet,
                                                                   IDbObject device,
                                                                   int count)
        {
            Guard.ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));
            Guard.ThrowIf.Argument.IsNull(device, nameof(device));

            ProjectTree tree = Tree;
            // The cabinet is looked up again in the current tree, so the rows refer to the
            // project's own cabinet row and its element rather than to whatever copy the caller
            // passed in.
            DbAsuCabinet target = tree.FindCabinet(cabinet.DbId)
                                  ?? throw new ArgumentException("The cabinet is not in the project", nameof(cabinet));
            // A cabinet with no element, or with an element the tree no longer holds, leaves
            // nowhere to put the rows, so both cases are refused the same way.
            DbAsuSystemElement element = target.Element is { } cabinetElement
                                             ? tree.FindElement(cabinetElement.DbId)
                                             : null;

            if (element is null)
            {
                throw new ArgumentException("The cabinet stands in no element of the project", nameof(cabinet));
            }

            return AddNodeRows(element,
                               DeviceMark(element, device, AsuDeviceInstallation.MountedInCabinet),
                               count,
                               node =>
                               {
                                   node.CatalogObject = device;
                                   node.Installation = AsuDeviceInstallation.MountedInCabinet;
                                   node.Cabinet = target;
                               });
        }

        /// <summary>
        /// Renames a node. The name is unique among the nodes of the project, so an empty or a
        /// busy one is refused.
        /// </summary>
        public bool RenameNode(DbAsuNodeInstance node, string name)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));

            if (!IsNodeNameFree(node, name))
            {
                return false;
            }

            // The name is stored trimmed, the same form IsNodeNameFree compared against the other
            // nodes.
            StoredMarks.Name(node, _marks.Current.Of(node), name.Trim());
            _store.Save(node);

            return true;
        }

        /// <summary>
        /// Sets whether a node is 'Marked by a mask', the other nodes of the project taken into
        /// account.
        /// </summary>
        public void SetMarkedByMask(DbAsuNodeInstance node, bool byMask)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));

            ProjectTree tree = Tree;

            // The other nodes are passed without this one, so the node does not collide with its
            // own current marks.
            StoredMarks.SetByMask(_marks.Of(tree).Stored(node),
                                  byMask,
                                  tree.Nodes.Where(other => !other.IsSame(node)));

            _store.Save(node);
        }

        /// <summary>
        /// Edits the field device of a standalone device, then marks the node anew — the name
        /// and the marks are built from the field device.
        /// </summary>
        public void EditFieldDevice(DbAsuNodeInstance node,
                                    Action<DbAsuNodeTemplateFieldDevice> edit)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));
            Guard.ThrowIf.Argument.IsNull(edit, nameof(edit));

            if (!node.IsStandalone)
            {
                throw new ArgumentException("The template says what its field devices are", nameof(node));
            }

            // The edit runs before the remark, because the new name and marks are built from the
            // edited field device.
            edit(node.OwnUnit);

            ProjectTree tree = Tree;

            // The node is excluded from the nodes it is checked against, so its own old marks are
            // not taken as a clash.
            StoredMarks.Remark(_marks.Of(tree).Stored(node), tree.Nodes.Where(other => !other.IsSame(node)));
            _store.Save(node);
        }

        /// <summary>
        /// Replaces the device of a standalone-device row. The signal links, texts and actions of
        /// the node on trains the new device has no connection of the same type on are removed
        /// with it.
        /// </summary>
        public bool ReplaceDevice(DbAsuNodeInstance node, IDbObject device)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));
            Guard.ThrowIf.Argument.IsNull(device, nameof(device));

            if (!node.IsStandalone || !StandaloneDeviceKind.Takes(device))
            {
                return false;
            }

            // Kept train ids come from the connections before the catalog object is swapped; once
            // it is replaced the old connections can no longer be read.
            HashSet<int> kept = KeptConnections(node.CatalogObject, device);
            ProjectTree tree = Tree;

            // The dependent signal rows go first, and the device is replaced only if the cascade
            // succeeds, so a failed removal leaves the node and its rows as they were.
            if (!ProjectCascade.Of(_store)
                               .Remove(tree.SignalLinks.Where(link => HasNoEquivalent(SignalKey.Of(link), node, kept)))
                               .Remove(tree.SignalTexts.Where(text => HasNoEquivalent(SignalKey.Of(text), node, kept)))
                               .Remove(tree.SignalActions.Where(action => HasNoEquivalent(SignalKey.Of(action), node, kept)))
                               .Run())
            {
                return false;
            }

            node.CatalogObject = device;
            _store.Save(node);

            return true;
        }

        /// <summary>Deletes a node with the rows standing on it.</summary>
        public bool DeleteNode(DbAsuNodeInstance node)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));

            return ProjectCascade.Of(_store).Remove(node).Run();
        }

        /// <summary>Whether a unit of the node takes part of the specification.</summary>
        public bool InSpecification(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));
            Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));

            return new NodeDeviceSpecification(_store, Tree).Includes(node, unit);
        }

        /// <summary>
        /// Sets whether a node is 'In specification' at all, and with it every unit of a node
        /// made from a template.
        /// </summary>
        public void SetInSpecification(DbAsuNodeInstance node, bool included)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));

            NodeDeviceSpecification specification = new(_store, Tree);

            // A standalone node has no template units of its own to flag, so only its node-level
            // flag is set.
            if (!node.IsStandalone)
            {
                foreach (DbAsuNodeTemplateUnit unit in node.Units())
                {
                    specification.Set(node, unit, included);
                }
            }

            // The node flag is written after the unit flags, so it is set for every kind of node.
            SpecificationFlags.SetInSpecification(_store, node, included);
        }

        /// <summary>Sets whether a unit takes part of the specification of its node.</summary>
        public void SetInSpecification(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit, bool included)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));
            Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));

            new NodeDeviceSpecification(_store, Tree).Set(node, unit, included);
        }

        /// <summary>
        /// The devices of an element counted — the devices of its nodes the specification
        /// includes, the cabinet devices not excluded from it, and the devices of the actions
        /// of their signals not excluded from it.
        /// </summary>
        public ImmutableArray<DeviceCount> CountDevices(DbAsuSystemElement element)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));

            ProjectTree tree = Tree;

            ImmutableArray<DbAsuNodeInstance> nodes = tree.NodesOf(element.DbId);

            // Each node contributes only the devices the specification includes for that node and
            // unit.
            ImmutableArray<IDbObject> devices = nodes.Devices(new NodeDeviceSpecification(_store, tree).Includes);

            IEnumerable<IDbObject> cabinetDevices = tree.CabinetDevicesOf(element.DbId)
                                                        .Where(device => !device.ExcludedFromSpecification)
                                                        .Select(device => device.CatalogDevice)
                                                        .OfType<IDbObject>();

            SignalRows signalRows = _signalRows.Of(tree);
            ImmutableArray<IDbObject>.Builder actions = ImmutableArray.CreateBuilder<IDbObject>();

            // A signal shared by several nodes of the element is taken once, so its actions are
            // not counted twice.
            foreach (SignalKey signal in nodes.SelectMany(node => node.Connections()).Select(signal => signal.Key).Distinct())
            {
                foreach (DbAsuSignalAction action in signalRows.ActionsOf(signal))
                {
                    // Actions with no catalog object add nothing to the count.
                    if (action is { ExcludedFromSpecification: false, CatalogObject: { } actionDevice })
                    {
                        actions.Add(actionDevice);
                    }
                }
            }

            // Node devices, cabinet devices and action devices are counted together, so one model
            // appearing in several of them is summed into one count.
            return DeviceCount.Of(devices.AddRange(cabinetDevices).AddRange(actions.ToImmutable()));
        }

        /// <summary>The last published tree.</summary>
        private ProjectTree Tree => _tree.Current;

        /// <summary>A name is free when it is not empty and no other node of the project bears it.</summary>
        private bool IsNodeNameFree(DbAsuNodeInstance node, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] string? name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }

            string trimmed = name.Trim();

            // Names compare trimmed and case-insensitively in the current culture, so "FT-1" and
            // "ft-1 " collide; the node being renamed may keep its own name.
            return Tree.Nodes.All(other => other.IsSame(node) ||
                                           !string.Equals(other.InstanceName, trimmed, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>The mark a device of the element is dealt out of, by its kind and its 'Installation'.</summary>
        private NumberedMark DeviceMark(DbAsuSystemElement element,
                                        IDbObject device,
                                        AsuDeviceInstallation installation)
        {
            // A null mark means no standalone-device kind accepts this catalog object, so the call
            // fails before any row is added.
            return _marks.Current.Device(element, device, installation)
                   ?? throw new ArgumentException("No kind of standalone device takes a device of this table", nameof(device));
        }

        /// <summary>
        /// Adds node rows to an element — numbered on from the names of the project's nodes and
        /// ordered after the element's nodes.
        /// </summary>
        private ImmutableArray<DbAsuNodeInstance> AddNodeRows(DbAsuSystemElement element,
                                                              NumberedMark mark,
                                                              int count,
                                                              Action<DbAsuNodeInstance> refer)
        {
            // Zero or a negative count is refused rather than returning an empty array.
            if (count < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(count), count, "At least one row is added");
            }

            ProjectTree tree = Tree;
            // The next number is computed once from the names of every node in the project, not
            // just this element's, then counted on per row. With a next number of 4 and a count of
            // 3, the rows get 4, 5 and 6.
            int markNumber = mark.Next(tree.Nodes.Select(node => node.InstanceName));
            // The sort order continues after the element's own nodes only. With a next order of
            // 10, the rows get 10, 11 and 12.
            int sortOrder = SortOrders.Next(tree.NodesOf(element.DbId).Select(node => node.SortOrder));
            ImmutableArray<DbAsuNodeInstance>.Builder added = ImmutableArray.CreateBuilder<DbAsuNodeInstance>(count);

            for (int index = 0; index < count; index++)
            {
                // Number and order are copied into locals per iteration, so each row gets its own
                // value inside the callback.
                int number = markNumber + index;
                int order = sortOrder + index;

                added.Add(_store.Add<DbAsuNodeInstance>(node =>
                                          {
                                              StoredMarks.Assign(node, mark, number);
                                              // The caller's setup runs after the mark is assigned
                                              // and before the element and order are set, so those
                                              // two fields are always the ones written here.
                                              refer(node);
                                              node.Element = element;
                                              node.SortOrder = order;
                                          }));
            }

            // The builder was created with capacity count and gets exactly count items, which
            // MoveToImmutable requires.
            return added.MoveToImmutable();
        }

        /// <summary>
        /// Whether a signal row stands on the node and on a train the new device keeps no
        /// connection of.
        /// </summary>
        private static bool HasNoEquivalent(SignalKey key, DbAsuNodeInstance node, HashSet<int> kept)
        {
            // Only rows on this node are removed, and then only on trains the new device does not
            // keep.
            return key.NodeId == node.DbId && !kept.Contains(key.TrainId);
        }

        /// <summary>
        /// The trains of the new device's connections on which the old device had a connection of
        /// the same type, keyed by the train and the type of the connection; all of them when
        /// there was no old device.
        /// </summary>
        private static HashSet<int> KeptConnections(IDbObject? old, IDbObject device)
        {
            var connections = device.Connections();

            if (old is null)
            {
                return connections.Select(connection => connection.TrainId).ToHashSet();
            }

            // A train is kept only when the old and new devices both have a connection on it with
            // the same connection type; a null type matches a null type.
            var types = connections.Select(connection => (connection.TrainId, connection.ConnectionType()?.DbId)).ToHashSet();

            return old.Connections().Where(connection => types.Contains((connection.TrainId, connection.ConnectionType()?.DbId)))
                                    .Select(connection => connection.TrainId).ToHashSet();
        }
    }
}
