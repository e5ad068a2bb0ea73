/*
 * Describes a profile's route as that profile paired with an ordered list of 3D points. Move and
 * Transform build a new trace that reuses the same profile object with a freshly built point list,
 * leaving the original unchanged. Equality needs an equal profile and the same points in the same
 * order. GetChecksum folds the profile checksum with each point's coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.EBimSerializer.Serialize.Extensions;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.Geometry.Objects;
using Prisarix.Utils;
using Newtonsoft.Json;
using Point3d = Prisarix.Utils.Point3d;

namespace Prisarix.EBimSerializer.Serialize.Shapes;

/// <summary>
/// трасса прохождения профиля
/// </summary>
[Serializable]
public sealed class EBimSectionTraceGraphic : IEBimGraphic, IChecksumProvider, IEquatable<EBimSectionTraceGraphic>
{
    /// <summary>
    /// конструктор
    /// </summary>
    /// <param name="profile"> профиль трассы</param>
    /// <param name="points"> точки пересечения прохождения трассы</param>
    public EBimSectionTraceGraphic(IEBimProfile profile, IReadOnlyList<Position3D> points)
    {
        Guard.ThrowIf.Argument.IsNull(profile, nameof(profile));
        Guard.ThrowIf.Argument.IsNull(points, nameof(points));

        Profile = profile;
        // The caller's list is stored without copying; Move and Transform create their own lists
        // with ToList.
        Points = points;
    }

    /// <summary>
    /// профиль трассы
    /// </summary>
    [JsonProperty]
    public IEBimProfile Profile { get; }

    /// <summary>
    /// точки пересечения прохождения трассы
    /// </summary>
    [JsonProperty]
    public IReadOnlyList<Position3D> Points { get; }

    /// <summary>
    /// перемествить трассу
    /// </summary>
    /// <param name="direction">вектор перемещения</param>
    public IEBimGraphic Move(Vector3D direction)
    {
        // The direction is converted once and added to every point. An empty point list yields a
        // new trace with an empty list.
        var vector = direction.ToPosition();

        return new EBimSectionTraceGraphic(Profile, Points.Select(point => point + vector).ToList());
    }

    /// <summary>
    /// трансформировать трассу
    /// </summary>
    /// <param name="transformMatrix">матрица трасформации</param>
    public IEBimGraphic Transform(Point3d.Matrix3d transformMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(transformMatrix, nameof(transformMatrix));

        // Each point goes through the matrix on its own, while the profile is passed along
        // untransformed.
        return new EBimSectionTraceGraphic(Profile, Points.Select(point => (point.ToPoint3d() * transformMatrix).ToPosition()).ToList());
    }

    /// <summary>
    /// проверка равенства с другим объектом
    /// </summary>
    public bool Equals(EBimSectionTraceGraphic? other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // SequenceEqual compares points pairwise in order. The same points listed in a different
        // order, or with one extra point, make the traces unequal.
        return Profile.Equals(other.Profile) && Points.SequenceEqual(other.Points);
    }

    /// <summary>
    /// проверка равенства с другим объектом
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is EBimSectionTraceGraphic other && Equals(other);
    }

    /// <summary>
    /// получение хэша
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = Profile.GetHashCode();
        _ = Points.Aggregate(hashCode, (current, point) => (current * 397) + point.GetHashCode());
        return hashCode;
    }

    /// <summary>
    /// получение чексуммы
    /// </summary>
    public int GetChecksum()
    {
        var hashCode = Profile.GetChecksum();
        // Each point adds X, Y and Z in turn through the multiply-by-397-and-XOR step. With no
        // points, the result is just the profile checksum.
        foreach (var point in Points)
        {
            hashCode = (hashCode * 397) ^ point.X.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ point.Y.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ point.Z.GetValueInMm().Value.GetPersistentHashCode();
        }

        return hashCode;
    }
}
