namespace Prisarix.Electrica;

/// <summary>
/// Settings of one short-circuit calculation, shared by the calculator and its iterators: the
/// method, whether and how the cable heating scales resistances (CkzHeat is the factor, 1 by
/// default as in the project settings), and whether the minimum (true) or maximum fault current
/// is computed.
/// </summary>
public sealed class ElKzParameters
{
    public KzCalcModeEnum KzCalcMode { get; set; }

    public ElWireHeatModeEnum WireHeatMode { get; set; }

    public double CkzHeat { get; set; } = 1;

    public bool IsCalcMinMode { get; set; }
}
