/*
 * Turns a CheckedProject into an immutable array of FaultRow entries.
 */
using System.Collections.Immutable;
using Prisarix.ASU.ProjectEditor.Shell.Checks;

namespace Prisarix.ASU.ProjectEditor.Checks;

public interface IProjectReconciliation
{
    ImmutableArray<FaultRow> Find(CheckedProject project);
}
