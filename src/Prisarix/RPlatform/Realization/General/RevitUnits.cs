/*
 * Wraps a Revit Units object and returns format options for a unit type. The RevitUnitType value
 * is cast to Revit's UnitType by number, so the two enums must line up member for member.
 */
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    public sealed class RevitUnits : IRevitUnits
    {
        public RevitUnits(Autodesk.Revit.DB.Units units)
        {
            ThrowIf.Argument.IsNull(units, nameof(units));
            Units = units;
        }

        private Autodesk.Revit.DB.Units Units { get; }

        /// <inheritdoc />
        public IRevitFormatOptions GetFormatOptions(RevitUnitType unitType) =>
            new RevitFormatOptions(Units.GetFormatOptions((Autodesk.Revit.DB.UnitType)unitType));
    }
}
