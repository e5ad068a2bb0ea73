/*
 * Pairs a set of paper ids with one level id.
 */
using System.Collections.Immutable;
namespace Prisarix.ASU.AddIn.Plans;
public readonly record struct BindRequest(
    ImmutableArray<int> PaperIds,
    int LevelId);
