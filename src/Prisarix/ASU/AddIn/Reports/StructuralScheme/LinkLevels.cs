namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using static Prisarix.Common.Guard.ThrowIf;

/// <summary>
/// The levels of the joints' stubs in a section: every joint gets its
/// own riser off the trunk, so the risers don't cross along the wall.
/// A joint goes to the first level it doesn't reach into, and the
/// shorter joints take their levels first.
/// </summary>
internal static class LinkLevels
{
    public static ImmutableArray<LinkLevel> Of(StructuralSection section)
    {
        Argument.IsNull(section);

        var places = new Dictionary<StructuralPart, int>();

        // A controller's place is its index; a joint whose end is not a controller here makes the
        // lookup throw.
        for (var i = 0; i < section.Controllers.Length; i++)
        {
            places[section.Controllers[i].Controller] = i;
        }

        // Start is one past First's slot and End is Second's, doubled so adjacent joints can touch
        // without sharing a point, e.g. places 0 and 2 give 1 to 4.
        var stretches = section.Links
                               .Select(link => (Link: link,
                                                Start: (places[link.First] * 2) + 1,
                                                End: places[link.Second] * 2))
                               .OrderBy(stretch => stretch.End - stretch.Start);
        var claimed = new List<List<(int Start, int End)>>();
        var levels = ImmutableArray.CreateBuilder<LinkLevel>(section.Links.Length);

        foreach (var (link, start, end) in stretches)
        {
            // Two stretches share a level only if one ends before the other starts; ends touching
            // count as a clash.
            var level = claimed.FindIndex(onLevel => onLevel.All(other =>
                                                      other.End < start
                                                  || end < other.Start));

            if (level < 0)
            {
                claimed.Add([]);
                level = claimed.Count - 1;
            }

            claimed[level].Add((start, end));
            // Levels are stored counting from 1, the first stub level below the trunk.
            levels.Add(new LinkLevel(link, level + 1));
        }

        // MoveToImmutable needs the count to equal the capacity, which holds since every link gets
        // exactly one level.
        return levels.MoveToImmutable();
    }
}
