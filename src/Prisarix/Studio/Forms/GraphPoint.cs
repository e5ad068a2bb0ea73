using Prisarix.Reflection;

namespace Prisarix.Studio.Forms;

/// <summary>
/// Defines the point of the graph with x and y
/// </summary>
public class GraphPoint
{
    /// <summary>
    /// X is pinned to the first grid column; Y sets no ColumnNumber.
    /// </summary>
    [ColumnInfo(Name = "X", ColumnNumber = 0)]
    public double XValue { get; set; }

    

    [ColumnInfo(Name = "Y")]
    public double YValue { get; set; }
}
