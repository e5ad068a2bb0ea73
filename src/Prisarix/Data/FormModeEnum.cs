namespace Prisarix.Data;

/// <summary>
/// Form mode of the database manager.
/// </summary>
public enum FormModeEnum
{
    APP,
    EDITOR,

    /// <summary>
    /// The database editor mode; the same as <see cref="EDITOR"/>.
    /// </summary>
    Edit = EDITOR,

    // Members the callers name beyond the ones above.
    Old = 2
}
