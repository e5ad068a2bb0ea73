using System.Collections.Generic;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ASU.Core.ProjectModel.Tables;

namespace Prisarix.ASU.Core.ProjectModel;

/// <summary>
/// The rows a removal target takes with it: a lamp or a bay is a subtree, a placement is just
/// its rows. Worked out against the mirrored tree before anything is deleted.
/// </summary>
internal sealed class ProjectRemoval
{
    private readonly ProjectTree _tree;
    private readonly List<int> _elements = new();
    private readonly HashSet<int> _cabinets = new();
    private readonly HashSet<int> _nodes = new();
    private readonly HashSet<int> _devices = new();
    private readonly HashSet<int> _strips = new();
    private readonly HashSet<int> _unplacedNodes = new();
    private readonly HashSet<SignalKey> _signals = new();

    private ProjectRemoval( ProjectTree tree )
    {
        _tree = tree;
    }

    /// <summary>
    /// Lamps and cabinets under <paramref name="element"/>, with their nodes and modules.
    /// </summary>
    public static ProjectRemoval Element( ProjectTree tree, DbAsuSystemElement element )
    {
        _ = Guard.ThrowIf.Argument.IsNull( tree, nameof( tree ) );
        _ = Guard.ThrowIf.Argument.IsNull( element, nameof( element ) );
        ProjectRemoval removal = new( tree );
        foreach ( DbAsuSystemElement item in tree.ElementsUnder( element ) )
        {
            removal._elements.Add( item.DbId );
            // Each element's nodes are taken as well, and its cabinets come in with their modules.
            removal._nodes.UnionWith( tree.NodesOf( item.DbId ).Select( node => node.DbId ) );
            foreach ( DbAsuCabinet cabinet in tree.CabinetsOf( item.DbId ) )
            {
                removal.AddCabinet( cabinet );
            }
        }

        return removal;
    }

    /// <summary>
    /// A bay, with the modules in it.
    /// </summary>
    public static ProjectRemoval Cabinet( ProjectTree tree, DbAsuCabinet cabinet )
    {
        _ = Guard.ThrowIf.Argument.IsNull( tree, nameof( tree ) );
        _ = Guard.ThrowIf.Argument.IsNull( cabinet, nameof( cabinet ) );
        ProjectRemoval removal = new( tree );
        removal.AddCabinet( cabinet );
        return removal;
    }

    /// <summary>
    /// A node; its placements go too.
    /// </summary>
    public static ProjectRemoval Node( ProjectTree tree, DbAsuNodeInstance node )
    {
        _ = Guard.ThrowIf.Argument.IsNull( tree, nameof( tree ) );
        _ = Guard.ThrowIf.Argument.IsNull( node, nameof( node ) );
        // Only the node's id is taken here; Goes picks up its placements, links and texts when the
        // rows are run.
        return new ProjectRemoval( tree ) { _nodes = { node.DbId } };
    }

    /// <summary>
    /// A module, with those in it.
    /// </summary>
    public static ProjectRemoval Device( ProjectTree tree, DbAsuCabinetDevice device )
    {
        _ = Guard.ThrowIf.Argument.IsNull( tree, nameof( tree ) );
        _ = Guard.ThrowIf.Argument.IsNull( device, nameof( device ) );
        ProjectRemoval removal = new( tree ) { _devices = { device.DbId } };
        // Only modules whose host is this module are added, so a module nested two levels down is
        // not.
        removal._devices.UnionWith( tree.Devices.Where( module => module.HostId == device.DbId ).Select( module => module.DbId ) );
        return removal;
    }

    /// <summary>
    /// A placed strip, with the placements on it.
    /// </summary>
    public static ProjectRemoval Strip( ProjectTree tree, DbAsuCabinetPlacement strip )
    {
        _ = Guard.ThrowIf.Argument.IsNull( tree, nameof( tree ) );
        _ = Guard.ThrowIf.Argument.IsNull( strip, nameof( strip ) );
        return new ProjectRemoval( tree ) { _strips = { strip.DbId } };
    }

    /// <summary>
    /// The placements of a node; the node itself stays.
    /// </summary>
    public static ProjectRemoval PlacementsOf( ProjectTree tree, DbAsuNodeInstance node )
    {
        _ = Guard.ThrowIf.Argument.IsNull( tree, nameof( tree ) );
        _ = Guard.ThrowIf.Argument.IsNull( node, nameof( node ) );
        // These ids only pick out placements in Goes; they are never added to _nodes, so the node
        // rows themselves are kept.
        return new ProjectRemoval( tree ) { _unplacedNodes = { node.DbId } };
    }

    /// <summary>
    /// The links and texts of the given signals.
    /// </summary>
    public static ProjectRemoval Signals( ProjectTree tree, IEnumerable<SignalKey> signals )
    {
        _ = Guard.ThrowIf.Argument.IsNull( tree, nameof( tree ) );
        _ = Guard.ThrowIf.Argument.IsNull( signals, nameof( signals ) );
        ProjectRemoval removal = new( tree );
        removal._signals.UnionWith( signals );
        return removal;
    }

    /// <summary>
    /// Removes the rows from the store. False as soon as a removal fails.
    /// </summary>
    /// <remarks>
    /// Placements, links and texts go before the modules and nodes they refer to; placements on
    /// a strip go before the strip, and modules in a host before the host. Nodes that stay are
    /// taken out of a removed bay before the nodes, bays and elements go.
    /// </remarks>
    public bool Run( IAsuProjectStore store )
    {
        _ = Guard.ThrowIf.Argument.IsNull( store, nameof( store ) );
        // Strips go last: ordering by RailId == 0 puts the rows that sit on a rail first, since
        // false sorts before true, so a strip is never removed ahead of its placements.
        if ( !_tree.Placements.Where( Goes ).OrderBy( placement => placement.RailId == 0 ).All( store.Remove ) ||
             !_tree.SignalLinks.Where( Goes ).All( store.Remove ) ||
             !_tree.SignalTexts.Where( Goes ).All( store.Remove ) ||
             !_tree.Devices.Where( device => _devices.Contains( device.DbId ) ).OrderBy( device => device.HostId == 0 ).All( store.Remove ) )
        {
            return false;
        }

        // Nodes that are not being removed but sit in a removed bay are taken out of the bay here,
        // before the bays are removed below.
        foreach ( DbAsuNodeInstance node in _tree.Nodes.Where( node => !_nodes.Contains( node.DbId ) && Holds( _cabinets, node.Cabinet ) ) )
        {
            node.Cabinet = null;
            store.Save( node );
        }

        return
            _tree.Nodes.Where( node => _nodes.Contains( node.DbId ) ).All( store.Remove ) &&
            _tree.Cabinets.Where( cabinet => _cabinets.Contains( cabinet.DbId ) ).All( store.Remove ) &&
            _elements.AsEnumerable().Reverse().Select( _tree.FindElement ).OfType<DbAsuSystemElement>().All( store.Remove );
    }

    /// <summary>
    /// Its placements come through Goes, so only the bay id and the modules in it are recorded
    /// here.
    /// </summary>
    private void AddCabinet( DbAsuCabinet cabinet )
    {
        _cabinets.Add( cabinet.DbId );
        _devices.UnionWith( _tree.DevicesIn( cabinet.DbId ).Select( device => device.DbId ) );
    }

    private bool Goes( DbAsuCabinetPlacement placement )
    {
        // A strip goes if it is named itself, and a placement goes if it sits on a named strip,
        // through RailId.
        return _strips.Contains( placement.DbId ) || _strips.Contains( placement.RailId ) || Holds( _cabinets, placement.Cabinet ) || Holds( _devices, placement.Device ) || Holds( _nodes, placement.Node ) || Holds( _unplacedNodes, placement.Node );
    }

    private bool Goes( DbAsuSignalLink link )
    {
        // A link goes with its node or its controller module, or when its signal is named.
        return Holds( _nodes, link.Node ) || Holds( _devices, link.Controller ) || _signals.Contains( SignalKey.Of( link ) );
    }

    private bool Goes( DbAsuSignalText text )
    {
        return Holds( _nodes, text.Node ) || _signals.Contains( SignalKey.Of( text ) );
    }

    /// <summary>
    /// A missing reference never matches, so a row whose reference is null is never taken through
    /// it.
    /// </summary>
    private static bool Holds( HashSet<int> ids, Prisarix.Data.IDbIdProvider? row )
    {
        return row != null && ids.Contains( row.DbId );
    }
}
