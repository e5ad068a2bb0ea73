/*
 * Row type for the insulation thickness table; the service picks a thickness by matching voltage,
 * section and insulation material name, in that column order.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.AutoValueSetter;

using Reflection;

public sealed class DtIsolationThickness
{
    [ColumnInfo( Name = "Voltage", ColumnNumber = 0 )]
    public double Voltage { get; set; }

    [ColumnInfo( Name = "Section", ColumnNumber = 1 )]
    public double Section { get; set; }

    [ColumnInfo( Name = "IsolationMaterial", ColumnNumber = 2 )]
    public string IsolationMaterial { get; set; }

    [ColumnInfo( Name = "Thickness", ColumnNumber = 3 )]
    public double Thickness { get; set; }
}
