/*
 * Gives a row its cables as an immutable array of CableOfLine entries.
 */
using System.Collections.Immutable;

namespace Prisarix.ASU.ProjectEditor.Cabling;

public interface ICablesRow
{
    ImmutableArray<CableOfLine> Cables { get; }
}
