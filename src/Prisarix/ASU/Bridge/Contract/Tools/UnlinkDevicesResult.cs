/*
 * Result record holding the reported unlinked names as an immutable array.
 */
using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

public sealed record UnlinkDevicesResult(ImmutableArray<string> Unlinked);
