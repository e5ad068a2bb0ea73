using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
///   What an edit returned, alongside the lines without a cable it brought in.
/// </summary>
public readonly record struct StartedLines<T>(T Result, ImmutableArray<CableLine> Lines);
