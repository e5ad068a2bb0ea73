/*
 * Names the cable line and span a row refers to, either may be absent; OfLine makes a line-only
 * row.
 */
using Prisarix.ASU.Core.ProjectModel.Cables;

namespace Prisarix.ASU.ProjectEditor.Cables;

public readonly record struct RowCable(CableLineKey? Line, CableSpanKey? Span)
{
    public static RowCable OfLine(CableLineKey line)
    {
        return new(line, null);
    }
}
