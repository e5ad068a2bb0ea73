/*
 * Row type for the long-load current table, keyed by conductor material and section S. The One
 * columns serve single-conductor wires, the Two columns all others, and the Iv variants the two
 * polyethylene insulations.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.AutoValueSetter;

using Reflection;

public sealed class DtLongLoadCurrent
{
    [ColumnInfo( Name = "Material", ColumnNumber = 0 )]
    public string Material { get; set; }

    [ColumnInfo( Name = "S", ColumnNumber = 1 )]
    public double S { get; set; }

    [ColumnInfo( Name = "OneI", ColumnNumber = 2 )]
    public double OneI { get; set; }

    [ColumnInfo( Name = "OneIv", ColumnNumber = 3 )]
    public double OneIv { get; set; }

    [ColumnInfo( Name = "TwoI", ColumnNumber = 4 )]
    public double TwoI { get; set; }

    [ColumnInfo( Name = "TwoIv", ColumnNumber = 5 )]
    public double TwoIv { get; set; }
}
