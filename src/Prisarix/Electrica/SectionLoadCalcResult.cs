namespace Prisarix.Electrica;

using System.Collections.Generic;
using System.Linq;
using Prisarix.SCS;

/// <summary>
/// The loads an <see cref="ISectionLoadCalculator"/> found for the bus sections of one shell: one
/// calculation result per section number (<see cref="ShellBusSection.SecNum"/>).
/// </summary>
public sealed class SectionLoadCalcResult
{
    private readonly SortedDictionary<int, IPwCalcResult> _sectionLoads = new SortedDictionary<int, IPwCalcResult>();

    /// <summary>
    /// Section numbers that have a result, in ascending order.
    /// </summary>
    public IReadOnlyList<int> SectionNumbers => _sectionLoads.Keys.ToList();

    /// <summary>
    /// Number of sections with a result.
    /// </summary>
    public int Count => _sectionLoads.Count;

    /// <summary>
    /// Sets the load of a section; a later result for the same section replaces the earlier one.
    /// </summary>
    public void SetSectionLoad(int secNum, IPwCalcResult load)
    {
        Guard.ThrowIf.Argument.IsNull(load, nameof(load));
        _sectionLoads[secNum] = load;
    }

    /// <summary>
    /// The load of a section; null when the section was not calculated.
    /// </summary>
    public IPwCalcResult GetSectionLoad(int secNum)
    {
        return _sectionLoads.TryGetValue(secNum, out var load) ? load : null;
    }

    /// <summary>
    /// Sum of the calculated power of all sections.
    /// </summary>
    public double TotalPcalc => _sectionLoads.Values.Sum(load => load.Pcalc);
}
