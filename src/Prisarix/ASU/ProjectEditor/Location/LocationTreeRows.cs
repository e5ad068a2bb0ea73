/*
 * Builds the root rows of the location tree for a project model, optionally narrowed to one system
 * element given as the part. Of creates a one-shot builder, then returns an unplaced row, building
 * rows found anywhere in the system hierarchy, and levels that belong to no building, in that
 * order. Levels hold plan sheets, rooms and placed items, and items not inside a room on the level
 * are sorted into folders. Rows left without content are dropped, and items outside the part are
 * filtered out.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Location;

internal sealed class LocationTreeRows
{
    private readonly RowServices            _services;
    private readonly IProjectPlans          _plans;
    private readonly LocationRowServices    _placeServices;
    private readonly DbAsuSystemElement?    _part;
    private readonly RoomLocator            _rooms;
    private readonly LocationFolders        _folders;
    /// <summary>
    /// Levels keyed by the DbId of their building, or by null when the level's building is missing
    /// or not of Building kind; the null-keyed levels become top-level rows.
    /// </summary>
    private readonly ILookup<int?, DbSpatialLevel> _levels;

    private LocationTreeRows ( RowServices services, IProjectPlans plans, DbAsuSystemElement? part )
    {
        _services       = services;
        _plans          = plans;
        _placeServices  = new LocationRowServices( services, plans );
        _part           = part;
        _rooms          = services.Model.Spatial.Rooms.Locate( );
        _folders        = new LocationFolders( services.Model );
        _levels         = services.Model.Spatial.Levels.InOrder.ToLookup( level =>
        {
            var building = LevelBuildings.BuildingOf( services.Model, level );

            return building is { Kind: SystemElementKind.Building } ? (int?)building.DbId : null;
        } );
    }

    public static ImmutableArray<IItem> Of ( RowServices services, IProjectPlans plans, DbAsuSystemElement? part )
    {
        Guard.ThrowIf.Argument.IsNull( services, nameof( services ) );

        Guard.ThrowIf.Argument.IsNull( plans, nameof( plans ) );

        var rows = new LocationTreeRows( services, plans, part );
        // The unplaced row is always first and always present, even when it is empty.
        var roots = new List<IItem> { rows.UnplacedRow( ) };

        roots.AddRange( rows.BuildingRows( null, default ) );
        roots.AddRange( rows._levels[ null ].Select( level => rows.LevelRow( level, default ) ) );

        return roots.ToImmutableArray( );
    }

    /// <summary>
    /// Walks the system hierarchy below element. Non-building elements get no row of their own: the
    /// buildings under them are lifted to the caller's level with the same parent key. Under a
    /// building, nested buildings are added before its levels.
    /// </summary>
    private IEnumerable<BuildingTreeItem> BuildingRows (
        DbAsuSystemElement?     element,
        TreeRowKey?             parentKey )
    {
        foreach ( var child in _services.Model.Systems.ChildrenOf( element ) )
        {
            if ( child.Kind != SystemElementKind.Building )
            {
                foreach ( var nested in BuildingRows( child, parentKey ) )

                    yield return nested;

                continue;
            }

            var row = new BuildingTreeItem( child, parentKey, _services );

            foreach ( var nested in BuildingRows( child, row.Key ) )
            {
                row.Children.Add( nested );
            }

            foreach ( var level in _levels[ child.DbId ] )
            {
                row.Children.Add( LevelRow( level, row.Key ) );
            }

            // Checked after the children are attached, so a building outside the part still shows
            // when any placed item below it survived the part filter.
            if ( ShowsBuilding( row ) )

                yield return row;
        }
    }

    /// <summary>
    /// Groups unplaced items by their nearest non-section element, then mirrors the element
    /// hierarchy beneath one row and prunes branches that end up empty.
    /// </summary>
    private UnplacedTreeItem UnplacedRow ( )
    {
        var row = new UnplacedTreeItem( _services.Menu );
        var standing = new List<IAsuPlaceable>( );

        foreach ( var link in _services.Model.Spatial.Places.Unplaced )
        {
            if ( _services.Model.Placeables.Find( link.Key ) is { } placeable )

                standing.Add( placeable );
        }

        AddWaiting( row, row.Key, null, standing.ToLookup( placeable => RowElementOf( placeable )?.DbId ) );

        return row;
    }

    /// <summary>
    /// Recursive: adds a row for each element under element, keeping it only if it gained children,
    /// then puts the items grouped at element itself into folders after those rows. At the root
    /// call element is null, so items with no row element land in folders directly under the
    /// unplaced row.
    /// </summary>
    private void AddWaiting (
        IItemComposite                              row,
        TreeRowKey                                  rowKey,
        DbAsuSystemElement?                         element,
        ILookup<int?, IAsuPlaceable>                waiting )
    {
        foreach ( var child in ElementRowsUnder( element ) )
        {
            var childRow = new UnplacedElementTreeItem( child, rowKey, _services );

            AddWaiting( childRow, childRow.Key, child, waiting );

            if ( childRow.Children.Count > 0 )

                row.Children.Add( childRow );
        }

        AddInFolders( row, rowKey, waiting[ element?.DbId ].Select( placeable =>
            ( placeable, (DbSpatialPlace?)null ) ) );
    }

    /// <summary>
    /// Sections are flattened at any depth: their children are yielded in their place. This matches
    /// RowElementOf, which lifts items out of sections.
    /// </summary>
    private IEnumerable<DbAsuSystemElement> ElementRowsUnder ( DbAsuSystemElement? element )
    {
        foreach ( var child in _services.Model.Systems.ChildrenOf( element ) )
        {
            if ( child.Kind != SystemElementKind.Section )

                yield return child;
            else
            {
                foreach ( var row in ElementRowsUnder( child ) )
                    yield return row;
            }
        }
    }

    /// <summary>
    /// Climbs past section elements, so an item is grouped by its first non-section ancestor, or by
    /// null if none remains.
    /// </summary>
    private DbAsuSystemElement? RowElementOf ( IAsuPlaceable placeable )
    {
        var element = placeable.TreeElementOf( );

        while ( element is { Kind: SystemElementKind.Section } )
        {
            element = _services.Model.Systems.ParentOf( element );
        }

        return element;
    }

    /// <summary>
    /// Children are added in this order: plan sheets, then the rooms on the level, then folders of
    /// items not inside one of those rooms.
    /// </summary>
    private LevelTreeItem LevelRow ( DbSpatialLevel level, TreeRowKey? parentKey )
    {
        var sheets = PlanSheet.AllOf( _services.Model, _plans, level );
        var row = new LevelTreeItem( level, sheets, parentKey, _services );

        foreach ( var sheet in sheets )

            row.Children.Add( new PlanTreeItem( sheet, row.Key, _services ) );

        var rooms = new Dictionary<int, RoomTreeItem>( );

        foreach ( var room in _services.Model.Spatial.Rooms.On( level ) )
        {
            var item = new RoomTreeItem( room, row.Key, _services );

            rooms.Add( room.DbId, item );
            row.Children.Add( item );
        }

        var standing = new List<(IAsuPlaceable, DbSpatialPlace)>( );

        foreach ( var place in _services.Model.Spatial.Places.On( level ) )
        {
            var placeable = _services.Model.Placeables.Find( SpatialKey.Of( place ) );

            if ( placeable is not null )
            {
                // An item goes under its room only if the locator finds a room and that room is
                // one listed on this level. Otherwise it falls through to the level's folders.
                var surrounding = _rooms.RoomOf( place );

                if ( surrounding is not null &&

                     rooms.GetValueOrDefault( surrounding.DbId ) is { } room )
                {
                    var item = new PlaceableTreeItem( placeable, place, room.Key, _placeServices );

                    // Items inside a room but outside the part are dropped, not moved to a folder.
                    if ( IsInPart( item.Element ) )

                        room.Children.Add( item );
                }
                else
                    standing.Add( ( placeable, place ) );
            }
        }

        AddInFolders( row, row.Key, standing );

        return row;
    }

    /// <summary>
    /// Sorts items into folders chosen by the _folders visitor and creates each folder row the
    /// first time its key appears. Items outside the part are dropped and empty folders are
    /// skipped. The remaining folders go after the row's existing children, ordered by group, then
    /// order, then title in the current culture.
    /// </summary>
    private void AddInFolders (
        IItemComposite                                                          row,
        TreeRowKey                                                              rowKey,
        IEnumerable<(IAsuPlaceable Placeable, DbSpatialPlace? Place)>           standing )
    {
        var folders = new Dictionary<ProjectRowKey, (LocationFolder Folder, LocationFolderTreeItem Row)>( );

        foreach ( var (placeable, place) in standing )
        {
            var folder = placeable.Accept( _folders );

            if ( !folders.TryGetValue( folder.Key, out var entry ) )
            {
                entry = ( folder, new LocationFolderTreeItem( folder, rowKey, _services.Menu ) );

                folders.Add( folder.Key, entry );
            }

            var item = new PlaceableTreeItem( placeable, place, entry.Row.Key, _placeServices );

            if ( IsInPart( item.Element ) )

                entry.Row.Children.Add( item );
        }

        foreach ( var entry in folders.Values
                .Where( folder => folder.Row.Children.Count > 0 )
                .OrderBy( folder => folder.Folder.Group )
                .ThenBy( folder => folder.Folder.Order )
                .ThenBy( folder => folder.Folder.Title, StringComparer.CurrentCulture ) )
        {
            row.Children.Add( entry.Row );
        }
    }

    /// <summary>
    /// With no part, every building shows. Otherwise a building shows when it and the part contain
    /// one another in either direction, or when it holds a placed item at any depth.
    /// </summary>
    private bool ShowsBuilding ( BuildingTreeItem row )
    {
        var systems = _services.Model.Systems;

        return _part is null ||

               systems.IsWithin( row.Element, _part ) ||

               systems.IsWithin( _part, row.Element ) ||

               HoldsPlaced( row );
    }

    private static bool HoldsPlaced ( IItemComposite row ) =>

        row.Children.Any( child => child is PlaceableTreeItem || child is IItemComposite nested && HoldsPlaced( nested ) );

    private bool IsInPart ( DbAsuSystemElement? element ) =>

        _part is null || _services.Model.Systems.IsWithin( element, _part );
}
