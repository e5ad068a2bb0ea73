using Prisarix.ASU.Core.ProjectModel.Cables;

namespace Prisarix.ASU.ProjectEditor.Cables;

/// <summary>
/// What a row of a table reads its cable fields from: the cable line, and the span of a line.
/// </summary>
/// <param name="Line">The key of the cable line; null for a row with no line of its own.</param>
/// <param name="Span">The key of the span; null for a row of a line alone.</param>
public readonly record struct RowCable(CableLineKey? Line, CableSpanKey? Span);
