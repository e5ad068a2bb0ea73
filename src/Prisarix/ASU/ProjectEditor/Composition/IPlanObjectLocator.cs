/*
 * Maps a plan object's spatial key to an immutable array of PlanObjectRow entries, and shows a
 * tree row given its key.
 */
using System.Collections.Immutable;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.ProjectEditor.Composition;

public interface IPlanObjectLocator
{
    ImmutableArray<PlanObjectRow> RowsOf(SpatialKey planObject);

    void ShowRow(TreeRowKey row);
}
