/*
 * Adapts a host FormatOptions object to IRevitFormatOptions: every property reads and writes the
 * wrapped object directly, and the two unit properties translate between host type ids and this
 * library's enums through singleton converters.
 */
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General;

internal sealed class RevitFormatOptions : IRevitFormatOptions
{
    public RevitFormatOptions(FormatOptions formatOptions)
    {
        FormatOptions = formatOptions;
    }

    internal FormatOptions FormatOptions { get; }

    public bool UseDefault
    {
        get => FormatOptions.UseDefault;
        set => FormatOptions.UseDefault = value;
    }

    public RevitRoundingMethod RoundingMethod
    {
        get => FormatOptions.RoundingMethod;
        set => FormatOptions.RoundingMethod = value;
    }

    public double Accuracy
    {
        get => FormatOptions.Accuracy;
        set => FormatOptions.Accuracy = value;
    }

    public RevitDisplayUnitType DisplayUnits
    {
        // Reading converts the stored unit type id to RevitDisplayUnitType; writing converts the
        // enum back to an id, so the host object only ever holds ids.
        get => RevitDisplayUnitTypeConverter.Instance.ToRevitDisplayUnitType(FormatOptions.GetUnitTypeId());
        set => FormatOptions.SetUnitTypeId(RevitDisplayUnitTypeConverter.Instance.ToUnitTypeId(value));
    }

    public RevitUnitSymbolType UnitSymbolType
    {
        get => RevitUnitSymbolTypeConverter.Instance.ToRevitUnitSymbolType(FormatOptions.GetSymbolTypeId());
        set => FormatOptions.SetSymbolTypeId(RevitUnitSymbolTypeConverter.Instance.ToSymbolTypeId(value));
    }
}
