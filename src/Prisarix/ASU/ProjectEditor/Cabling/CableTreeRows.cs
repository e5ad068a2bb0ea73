using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
/// Дерево кабельных линий. Заголовки первого уровня — начало линии (место начала первой
/// трассы), под ним линии, под линией — её трассы.
/// </summary>
internal static class CableTreeRows
{
    /// <summary>
    /// Дерево строк для <paramref name="lines"/>. Линии одного начала — одна группа;
    /// <paramref name="part"/>, если задан, оставляет только трассы, входящие в этот раздел,
    /// а линии без таких трасс пропускаются.
    /// </summary>
    public static ImmutableArray<IItem> Of(
        ImmutableArray<CableLine> lines, DbAsuSystemElement? part, ProjectSystems systems, CableTreeServices services)
    {
        ArgumentNullException.ThrowIfNull(systems);
        ArgumentNullException.ThrowIfNull(services);
        var groups = ImmutableArray.CreateBuilder<IItem>();
        var groupOf = new Dictionary<SpatialKey, CableGroupTreeItem>();
        foreach (var line in lines)
        {
            // Span indexes are kept from the full line, so a filtered span row still points at its
            // real position; e.g. a line with spans 0..3 where only 1 and 3 are in the part gets
            // rows for indexes 1 and 3.
            var spans = ImmutableArray.ToImmutableArray(
                from index in Enumerable.Range(0, line.Spans.Length)
                where part is null || systems.IsWithin(line.Spans[index].Element, part)
                select new CableOfLine(line, index));
            // A line with no span inside the part gets no row and does not create an empty group.
            if (spans.IsEmpty)
                continue;
            // The group is decided by the start of the first span even when that span was filtered
            // out by the part.
            var start = line.Spans[0].From;
            // Groups are keyed by place, so lines starting at the same place share one header; the
            // list keeps the order in which places were first met.
            if (!groupOf.TryGetValue(start.Place, out var group))
            {
                group = new CableGroupTreeItem(start, services.Menu);
                groupOf.Add(start.Place, group);
                groups.Add(group);
            }
            // Line rows take the group key and span rows take the line key, so each row key is
            // built from its parent's key.
            var branch = new CableLineTreeItem(line, group.Key, services);
            foreach (var span in spans)
                branch.Children.Add(new CableSpanTreeItem(span, branch.Key, services));
            group.Children.Add(branch);
        }
        return groups.ToImmutable();
    }
}
