/*
 * Extension methods that derive summary figures from a calculated heating network. Flow,
 * resistance and volume figures read a de-duplicated segment list from GetSegments, where a
 * segment shared by several rings counts once, matched by its Section. Heat and coolant flow
 * instead sum the root's direct trace children. Most methods return 0 for a missing root, a
 * missing main ring or an empty segment list, and results are rounded to one or two decimals.
 */
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Heating.Nets.Calc.Services;

/// <summary>
/// Предоставляет методы расширения для работы с расчетами отопительной сети.
/// </summary>
public static class HeatingCalcNetworkExtenstion
{
    public static double GetHeat(this IHeatingCalcNetwork network)
    {
        if (network.Root is null)
            return 0;
        // Only the root's direct children that are trace objects are summed; for example, two
        // child traces of 1200 and 800 give 2000.
        return network.Root.ChildrenVertices.OfType<IHeatingCalcTraceModelObject>().Sum(obj => obj.Heat);
    }
    
    public static double GetCoolantFlow(this IHeatingCalcNetwork network)
    {
        if (network.Root is null)
            return 0;

        return Math.Round(network.Root.ChildrenVertices.OfType<IHeatingCalcTraceModelObject>().Sum(trace => trace.CoolantFlow), 2);
    }
   
    public static double GetFullFlow(this IHeatingCalcNetwork network)
    {
        List<IHeatingSegment> segments = network.GetSegments();

        if (!segments.Any())
            return 0;
        // Takes the largest segment flow rather than a sum, so flows of 0.34 and 0.56 give 0.6.
        return Math.Round(segments.Select(s => s.CoolantFlow).Max(), 1);
    }
   
    public static double GetHydralicResistanceDeviceAndHeat(this IHeatingCalcNetwork network)
    {
        if (network.MainRing is null)
            return 0;
        return Math.Round(network.MainRing.PreassureLoss, 2);
    }
  
    public static double GetMinResistance(this IHeatingCalcNetwork network)
    {
        List<IHeatingSegment> segments = network.GetSegments();

        if (!segments.Any())
            return 0;
        // Returns the smallest accumulated pressure loss among the segments, rounded to two
        // decimals.
        return Math.Round(segments.Select(t => t.PressureLossSum).Min(), 2);
    }
  
    public static double GetFullVolume(this IHeatingCalcNetwork network)
    {
        List<IHeatingSegment> segments = network.GetSegments();
        var distinctDevices = network.ModelObjects.OfType<Radiators.IHeatingDevice>().ToList();
        // There is no empty guard here: with no segments and no devices, the result is just the
        // input volume.
        return Math.Round(segments.Sum(t => t.Volume) + distinctDevices.Sum(t => t.Volume) + network.Input.Volume, 1);
    }

    public static IDictionary<string, string> GetPipeTypes(this IHeatingCalcNetwork network)
    {
        List<string> types = network.ModelObjects
            .OfType<IHeatingCalcTraceModelObject>()
            .ToList()
            .Select(t => t.Pipe)
            .Where(p => p is not null)
            .Select(db => db.DbSort)
            .Distinct()
            .ToList();
        var result = new Dictionary<string, string>();

        // Keys are 1-based positions stored as strings, so two distinct pipe sorts become "1" and
        // "2".
        for (int i = 0; i < types.Count; i++)
        {
            result.Add((i + 1).ToString(), types[i]);
        }

        return result;
    }

    internal static List<IHeatingSegment> GetSegments(this IHeatingCalcNetwork network)
    {
        var segments = new List<IHeatingSegment>();
        // Rings can share segments, so the flattened list is de-duplicated by Section before it is
        // returned.
        network.Rings.Select(t => t.Segments).ForEach(segments.AddRange);
        segments = segments.Distinct(new SegmentComparer()).ToList();
        return segments;
    }

    internal sealed class SegmentComparer : IEqualityComparer<IHeatingSegment>
    {
        public bool Equals(IHeatingSegment x, IHeatingSegment y)
        {
            // Two nulls are equal, while a null and a non-null are not.
            if (x is null || y is null)
                return x == y;

            return x.Section == y.Section;
        }

        public int GetHashCode(IHeatingSegment obj)
        {
            // Hashes by Section so that it agrees with Equals.
            return obj.Section.GetHashCode();
        }
    }
}
