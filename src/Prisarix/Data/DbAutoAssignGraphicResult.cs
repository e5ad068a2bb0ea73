/*
 * Immutable outcome of automatic graphic assignment: a status plus assigned and missing counts,
 * both of which default to zero.
 */
namespace Prisarix.Data;

public sealed class DbAutoAssignGraphicResult
{
    public DbAutoAssignGraphicResult(DbAutoAssignGraphicStatus status, int assignedGraphicCount = 0, int missingGraphicCount = 0)
    {
        Status = status;
        AssignedGraphicCount = assignedGraphicCount;
        MissingGraphicCount = missingGraphicCount;
    }

    public DbAutoAssignGraphicStatus Status { get; }
    public int AssignedGraphicCount { get; }
    public int MissingGraphicCount { get; }
}
