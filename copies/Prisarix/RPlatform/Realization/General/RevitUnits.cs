/*
 * Wraps host Units and hands out format options per unit type, converting the enum to a spec id
 * first.
 */
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General;

public sealed class RevitUnits : IRevitUnits
{
    private Units Units { get; }

    public RevitUnits(Units units)
    {
        Guard.ThrowIf.Argument.IsNull(units, nameof(units));

        Units = units;
    }

    public IRevitFormatOptions GetFormatOptions(RevitUnitType unitType)
    {
        // Each call creates a new RevitFormatOptions wrapper around whatever the host returns.
        return new RevitFormatOptions(Units.GetFormatOptions(RevitUnitTypeConverter.Instance.ToSpecTypeId(unitType)));
    }
}
