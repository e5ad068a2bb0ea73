using System;

using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Plans;

/// <summary>
/// Empreinte d'un élément de dessin : instantané canonique de ses positions et de
/// son tracé, en espace feuille pour que la mise à l'échelle et la rotation du plan
/// soient captées par le hachage.
/// </summary>
public static class PlanHash
{
    /// <summary>Empreinte de l'élément, tracé d'échelle <paramref name="unitsPerMm"/>.</summary>
    public static string Of(PlanItem item, double unitsPerMm)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        PlanPose pose = item.Pose;
        // Rounding to 6 decimals after normalising keeps float noise out of the hash; a value that
        // rounds up to 360 is written as 0 so it matches an unrotated pose.
        double origin = Math.Round(PlanPose.Normalize(pose.Rotation), 6);

        string result = string.Join(
            "|",
            item.Look.Canon,
            Canonical.Number(pose.X),
            Canonical.Number(pose.Y),
            Canonical.Number(origin >= 360 ? 0 : origin),
            Canonical.Number(unitsPerMm));

        string elevation = Canonical.Number(item.Height);

        // A zero height is left out, so items without a height keep the same hash as when the
        // height field did not exist in the text.
        if (elevation != "0")
        {
            result += "|" + elevation;
        }

        // The body is appended last and only when present, keeping bodyless items' text unchanged.
        return Canonical.Hash(item.Body is { } body ? result + "|" + body.Canon : result);
    }
}
