/*
 * Display formatting for a unit type, obtained from IRevitUnits or from a schedule field;
 * IRevitScheduleField also has SetFormatOptions.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitFormatOptions
    {
        bool UseDefault { get; set; }
        RevitRoundingMethod RoundingMethod { get; set; }
        double Accuracy { get; set; }
        RevitDisplayUnitType DisplayUnits { get; set; }
        RevitUnitSymbolType UnitSymbolType { get; set; }
    }
}
