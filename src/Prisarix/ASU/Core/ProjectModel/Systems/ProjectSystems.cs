/*
 * Answers tree queries about system elements from a cached tree and builds each element's full
 * number from its codes joined by the marking masks. It also adds elements and changes their code
 * or title, saving through the store. A parent id of 0 marks an element at project level, whose
 * siblings are the roots. Delete builds a fresh cascade snapshot of the store on every call and
 * runs the removal through it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Systems;

public sealed class ProjectSystems
{
    private readonly IProjectStore              _store;
    private readonly ProjectTreeCache           _tree;
    private readonly IMarkingSettings           _marking;

    internal ProjectSystems( IProjectStore store, ProjectTreeCache tree, IMarkingSettings marking )
    {
        Guard.ThrowIf.Argument.IsNull( store, nameof( store ) );
        Guard.ThrowIf.Argument.IsNull( tree, nameof( tree ) );
        Guard.ThrowIf.Argument.IsNull( marking, nameof( marking ) );

        _store   = store;
        _tree    = tree;
        _marking = marking;
    }

    public ImmutableArray<DbAsuSystemElement> Roots => Tree.Roots;
    public ImmutableArray<DbAsuSystemElement> ElementsInOrder => Tree.ElementsInOrder;

    /// <summary>
    /// A null parent stands for the project level, so its children are the roots.
    /// </summary>
    public ImmutableArray<DbAsuSystemElement> ChildrenOf( DbAsuSystemElement? parent ) => parent is not null ? Tree.ChildrenOf( parent.DbId ) : Tree.Roots;

    public ImmutableArray<DbAsuSystemElement> ElementsUnder( DbAsuSystemElement element )
    {
        Guard.ThrowIf.Argument.IsNull( element, nameof( element ) );
        return Tree.ElementsUnder( element );
    }

    public DbAsuSystemElement? ParentOf( DbAsuSystemElement element )
    {
        Guard.ThrowIf.Argument.IsNull( element, nameof( element ) );
        // A parent id of 0 means the element sits at the top, so it has no parent.
        return element.ParentElementId != 0 ? Tree.FindElement( element.ParentElementId ) : null;
    }

    /// <summary>
    /// Climbs from element through its parents and compares ids. The element itself counts as
    /// within part. A null element returns false.
    /// </summary>
    public bool IsWithin( DbAsuSystemElement element, DbAsuSystemElement part )
    {
        Guard.ThrowIf.Argument.IsNull( part, nameof( part ) );

        for (DbAsuSystemElement? current = element; current is not null; current = ParentOf( current ))
        {
            if (current.DbId == part.DbId)
                return true;
        }

        return false;
    }

    public string FullNumber( DbAsuSystemElement element )
    {
        Guard.ThrowIf.Argument.IsNull( element, nameof( element ) );

        var parts = new List<string>();
        var seen  = new HashSet<int>();

        // Builds the codes with the root first. The seen set ends the climb if parent ids ever
        // loop back.
        for (DbAsuSystemElement? current = element;
             current is not null && seen.Add( current.DbId );
             current = ParentOf( current ))
        {
            parts.Insert( 0, current.Code );
        }

        var masks = _marking.Masks;
        // Folds the codes from an empty start. Example: codes [a, b, c] give
        // ElementNumber(ElementNumber(ElementNumber("", a), b), c).
        return parts.Aggregate( string.Empty, masks.ElementNumber );
    }

    public string TitleOf( DbAsuSystemElement element )
    {
        Guard.ThrowIf.Argument.IsNull( element, nameof( element ) );
        // Trim drops the stray space when the number or the title is empty.
        return $"{FullNumber( element )} {element.Title}".Trim();
    }

    /// <summary>
    /// Throws if the kind may not sit under the parent's kind. Otherwise the code and sort order
    /// are derived from the current siblings before the element is added, and parent id 0 places it
    /// at the root.
    /// </summary>
    public DbAsuSystemElement AddElement( SystemElementKind kind, DbAsuSystemElement? parent )
    {
        if (!kind.CanPlace( parent?.Kind ))
            throw new InvalidOperationException( $"{kind} cannot be placed under {parent?.Kind.ToString() ?? "the project"}" );

        var siblings  = ChildrenOf( parent );
        var code      = kind.NextCode( _marking, siblings.Select( sibling => sibling.Code ) );
        var sortOrder = SortOrders.Next( siblings.Select( sibling => sibling.SortOrder ) );

        return _store.Add<DbAsuSystemElement>( element =>
        {
            element.Kind            = kind;
            element.Code            = code;
            element.Title           = kind.DefaultTitle();
            element.ParentElementId = parent?.DbId ?? 0;
            element.SortOrder       = sortOrder;
        } );
    }

    public bool SetCode( DbAsuSystemElement element, string code )
    {
        Guard.ThrowIf.Argument.IsNull( element, nameof( element ) );

        // A blank code or a taken code returns false and saves nothing.
        if (!IsCodeFree( element, code ))
            return false;

        element.Code = code.Trim();
        _store.Save( element );
        return true;
    }

    public void SetTitle( DbAsuSystemElement element, string title )
    {
        Guard.ThrowIf.Argument.IsNull( element, nameof( element ) );

        // A null title is stored as an empty string.
        element.Title = title?.Trim() ?? string.Empty;
        _store.Save( element );
    }

    public bool Delete( DbAsuSystemElement element )
    {
        Guard.ThrowIf.Argument.IsNull( element, nameof( element ) );
        return ProjectCascade.Of( _store ).Remove( element ).Run();
    }

    /// <summary>
    /// Read on every access, so each query sees the cache's current tree.
    /// </summary>
    private ProjectTree Tree => _tree.Current;

    private bool IsCodeFree( DbAsuSystemElement element, [NotNullWhen( true )] string? code )
    {
        if (string.IsNullOrWhiteSpace( code ))
            return false;

        var trimmed = code.Trim();
        // Compares against the other children of element's parent, ignoring case under the current
        // culture, and leaves element itself out. Example: siblings "A1" and "b2" make "B2" taken
        // for any other element.
        return ChildrenOf( ParentOf( element ) ).All( sibling => sibling.IsSame( element ) || !string.Equals( sibling.Code, trimmed, StringComparison.CurrentCultureIgnoreCase ) );
    }
}
