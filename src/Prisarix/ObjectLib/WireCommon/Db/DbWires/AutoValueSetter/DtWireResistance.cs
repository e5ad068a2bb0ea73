/*
 * Row type for the wire resistance table. Rows are found by material, IsOne, Section1 (phase) and
 * Section2 (PEN, or phase when there is none); R, X, R0 and X0 feed the direct- and null-sequence
 * resistance and reactance fields.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.AutoValueSetter;

using Reflection;

public sealed class DtWireResistance
{
    [ColumnInfo( Name = "Material", ColumnNumber = 0 )]
    public string Material { get; set; }

    [ColumnInfo( Name = "IsOne", ColumnNumber = 1 )]
    public bool IsOne { get; set; }

    [ColumnInfo( Name = "Section1", ColumnNumber = 2 )]
    public double Section1 { get; set; }

    [ColumnInfo( Name = "Section2", ColumnNumber = 3 )]
    public double Section2 { get; set; }

    [ColumnInfo( Name = "R", ColumnNumber = 4 )]
    public double R { get; set; }

    [ColumnInfo( Name = "X", ColumnNumber = 5 )]
    public double X { get; set; }

    [ColumnInfo( Name = "R0", ColumnNumber = 6 )]
    public double R0 { get; set; }

    [ColumnInfo( Name = "X0", ColumnNumber = 7 )]
    public double X0 { get; set; }
}
