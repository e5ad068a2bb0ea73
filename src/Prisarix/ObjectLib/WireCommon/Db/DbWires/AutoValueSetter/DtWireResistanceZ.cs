/*
 * Row type for the Z table, bound to columns 1 and 3 through 7; the service matches on Material,
 * Sm and Sz and reads only Z.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.AutoValueSetter;

using Reflection;

public sealed class DtWireResistanceZ
{
    [ColumnInfo( Name = "Sm", ColumnNumber = 1 )]
    public double Sm { get; set; }

    [ColumnInfo( Name = "Sz", ColumnNumber = 3 )]
    public double Sz { get; set; }

    [ColumnInfo( Name = "Material", ColumnNumber = 4 )]
    public string Material { get; set; }

    [ColumnInfo( Name = "R", ColumnNumber = 5 )]
    public double R { get; set; }

    [ColumnInfo( Name = "R0", ColumnNumber = 6 )]
    public double R0 { get; set; }

    [ColumnInfo( Name = "Z", ColumnNumber = 7 )]
    public double Z { get; set; }
}
