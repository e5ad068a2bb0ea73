using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>An end of a cable span: its place, its title and the system element it belongs to.</summary>
public sealed record CablePoint(SpatialKey Place, string Title, DbAsuSystemElement Element)
{
    /// <summary>
    /// Cabinet ends are told apart only by their table name.
    /// </summary>
    public bool IsCabinet => Place.Table == "AsuCabinet";
}
