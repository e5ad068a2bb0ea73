/*
 * Result record listing the unplaced names in an immutable array.
 */
using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

public sealed record UnplaceResult(ImmutableArray<string> Unplaced);
