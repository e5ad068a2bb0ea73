using Prisarix.ObjectLib.Spatial.Db;
using System.Collections.Immutable;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// Модель плана помещения.
/// </summary>
public sealed record RoomImage
(
    int Id,
    int LevelId,
    string Number,
    string Name,
    double Height,
    PlanPose Anchor,
    string Contour,
    RowRef? Territory,
    string SourceId
);
