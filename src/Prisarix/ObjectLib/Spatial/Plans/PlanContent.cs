using System.Collections.Immutable;
using System.Linq;

using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Plans;

/// <summary>
/// Contenu du plan d'un niveau : conversion modèle vers éléments de dessin
/// et empreintes.
/// </summary>
public static class PlanContent
{
    /// <summary>Table des clés de dessin du plan. </summary>
    public const string PlanTable = "SpatialPlan";

    /// <summary>Clé de dessin du plan d'un niveau. </summary>
    public static SpatialKey BaseKeyOf(DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(plan);

        // Sub-id 0 marks the plan's single base item; the plan is identified by its database id
        // alone.
        return new SpatialKey(PlanTable, plan.DbId, 0);
    }

    /// <summary>
    /// Visite l'objet modèle d'une clé : <paramref name="none"/> si elle ne désigne
    /// aucun objet du modèle.
    /// </summary>
    public static T Visit<T>(SpatialModel model, SpatialKey key, IPlanKeyVisitor<T> visitor, T none)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(visitor);

        var result = none;

        // Lookup order sets precedence: a plan key is matched before rooms, and rooms before
        // places.
        DbSpatialPlan? plan = PlanOf(model, key);

        if (plan is not null)
        {
            result = visitor.Base(plan);
        }
        else
        {
            DbSpatialRoom? room = model.Rooms.Of(key);

            if (room is not null)
            {
                result = visitor.Room(room);
            }
            else
            {
                DbSpatialPlace? place = model.Places.Of(key);

                // A place only counts when a placeable also exists for the same key; otherwise the
                // result stays none.
                if (place is not null && model.Placeables.Of(key) is { } placeable)
                {
                    result = visitor.Place(placeable, place);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Constitue les éléments de dessin du plan, en espace feuille ; chacun porte
    /// son empreinte. Vide sans niveau ou si la transformation est invalide.
    /// </summary>
    public static ImmutableArray<PlanItem> Of(SpatialModel model, DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(plan);

        var transform = PlanTransform.Of(plan);

        // Every item is hashed with the plan scale, so rescaling the plan changes every
        // fingerprint even when the model is unchanged.
        PlanItem Hashed(PlanItem item) => item with { Hash = PlanHash.Of(item, transform.UnitsPerMm) };

        DbSpatialLevel? level = plan.Level;

        // An invalid transform would put positions off the sheet, so nothing is produced rather
        // than partial content.
        if (level is null || !transform.IsValid)
        {
            return ImmutableArray<PlanItem>.Empty;
        }

        ImmutableArray<PlanItem>.Builder result = ImmutableArray.CreateBuilder<PlanItem>();

        // The base item always comes first, ahead of rooms and places, and has no body.
        result.Add(Hashed(new PlanItem(BaseKeyOf(plan), transform.Base, BaseLook.Instance, null, string.Empty)));

        foreach (DbSpatialRoom room in model.Rooms.On(level))
        {
            // Rooms whose contour fails to parse are dropped silently, not reported.
            if (RoomContour.Parse(room.Contour) is { } contour)
            {
                result.Add(Hashed(new PlanItem(
                    SpatialRooms.KeyOf(room),
                    transform.ToSheet(SpatialRooms.AnchorOf(room)),
                    new RoomLook(room.Number, room.Name, contour),
                    new PlanBody(new RoomBody(contour, room.Height), 0),
                    string.Empty)));
            }
        }

        foreach (DbSpatialPlace place in model.Places.On(level))
        {
            SpatialKey key = SpatialKey.Of(place);

            // Places without a matching placeable are skipped, matching the rule in Visit.
            if (model.Placeables.Of(key) is { } placeable)
            {
                result.Add(Hashed(new PlanItem(
                    key,
                    transform.ToSheet(new PlanPose(place.X, place.Y, place.Rotation)),
                    placeable.Look.WithSign(place.Sign, placeable.SignType),
                    BodyOf(placeable, place, transform),
                    string.Empty,
                    place.Height)));
            }
        }

        return result.ToImmutable();
    }

    /// <summary>
    /// Volume de dessin d'un objet, avec sa hauteur d'objet convertie en unités
    /// de feuille ; <c>null</c> si l'objet n'a pas de volume.
    /// </summary>
    public static PlanBody? BodyOf(IPlaceable placeable, DbSpatialPlace place, PlanTransform transform)
    {
        Guard.ThrowIf.Argument.IsNull(placeable);
        Guard.ThrowIf.Argument.IsNull(place);

        // Height is in millimetres and is scaled to sheet units; at 0.5 units per mm a 2400 mm
        // height becomes 1200.
        return placeable.Body is { } body ? new PlanBody(body, place.Height * transform.UnitsPerMm) : null;
    }

    private static DbSpatialPlan? PlanOf(SpatialModel model, SpatialKey key)
    {
        return key.Table == PlanTable
            ? model.Plans.All.FirstOrDefault(plan => plan.DbId == key.Id)
            : null;
    }
}
