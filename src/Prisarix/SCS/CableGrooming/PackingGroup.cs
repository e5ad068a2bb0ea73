/*
 * Collects segment cables into lists keyed by partition name. When a name repeats, cables are
 * appended to the existing list.
 */
using System.Collections.Generic;

namespace Prisarix.SCS.CableGrooming;

public class PackingGroup
{
    private readonly Dictionary<string, List<ScsSegmentCable>> dic = new();

    public bool IsNotEmpty
    {
        get
        {
            if ( dic.Count > 0 ) return true;

            return false;
        }
    }

    public string Name { get; set; }

    public void AddCables(GroomingCableGroup group, string partitionName)
    {
        // An empty group adds no key, so IsNotEmpty turns true only once some cable is actually
        // stored.
        if ( group.Cables.Count == 0 ) return;

        List<ScsSegmentCable> cls;

        if ( !dic.TryGetValue(partitionName, out cls) )
        {
            cls = new List<ScsSegmentCable>();
            dic.Add(partitionName, cls);
        }

        cls.AddRange(group.Cables);
    }
}
