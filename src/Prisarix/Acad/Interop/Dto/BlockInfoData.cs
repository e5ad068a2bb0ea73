using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Dto;

/// <summary>
/// Attribute values of a block reference by tag, and its insertion point.
/// </summary>
public sealed class BlockInfoData
{
    /// <summary>
    /// Attribute text by attribute tag.
    /// </summary>
    public Dictionary<string, string> Attrs { get; set; } = new Dictionary<string, string>();

    public Point3d Position { get; set; }
}
