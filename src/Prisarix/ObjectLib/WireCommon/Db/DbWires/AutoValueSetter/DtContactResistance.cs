/*
 * Row type for the contact resistance table, where a conductor material and a section map to one
 * resistance value.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.AutoValueSetter;

using Reflection;

public sealed class DtContactResistance
{
    [ColumnInfo( Name = "Material", ColumnNumber = 0 )]
    public string Material { get; set; }

    [ColumnInfo( Name = "Section", ColumnNumber = 1 )]
    public double Section { get; set; }

    [ColumnInfo( Name = "Resistance", ColumnNumber = 2 )]
    public double Resistance { get; set; }
}
