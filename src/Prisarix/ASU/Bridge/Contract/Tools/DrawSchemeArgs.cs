/*
 * Arguments for drawing a scheme; because Nodes is a nullable ImmutableArray, an omitted list
 * stays distinct from an empty one.
 */
using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

public sealed record DrawSchemeArgs(string Kind, ImmutableArray<string>? Nodes = null);
