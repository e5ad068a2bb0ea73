namespace Prisarix.Electrica.Module;

/// <summary>
/// Kinds of note grid tables of the native CAD part that <see cref="ElLtNoteService"/> passes to
/// IWoAttributeManager.AddNote as the note type.
/// </summary>
/// <remarks>The native enumeration is not in the tree; the luminaires' terms grid is its first member.</remarks>
public enum GridTable
{
    /// <summary>The lighting terms grid: count and type of luminaires over their mounting height.</summary>
    ltTermsGrid
}
