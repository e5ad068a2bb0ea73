namespace Prisarix.Data;

/// <summary>
/// Fills the missing graphics of a database's objects from the default graphics database.
/// </summary>
public interface IDbSourceAutoAssignGraphic
{
    /// <summary>
    /// False for the default graphics database itself, which cannot take graphics from itself.
    /// </summary>
    bool CanAssignGraphic(IDataSource dataSource);

    /// <summary>
    /// Assigns the default graphic to each object without one; tables with no default graphics are
    /// listed in the result only when <paramref name="includeTablesWithoutDefaults"/> is set.
    /// </summary>
    DbAutoAssignGraphicResult AssignGraphic(IDataSource dataSource, bool includeTablesWithoutDefaults);
}
