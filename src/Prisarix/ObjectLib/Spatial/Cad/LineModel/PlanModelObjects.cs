/*
 * Builds the 3D model objects for the plan on an owner's paper. Within a product read, each place
 * on the plan's level that has a placeable becomes one element plus one per body piece, and each
 * room with a contour becomes a glass volume. Only the level's first plan among the drawing's
 * papers gets objects, so a level drawn on several papers is modelled once.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.LineModel;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Acad.BuildingModel;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Product;
using Prisarix.Utils.Point3d;
using Prisarix.Utils;
using Prisarix.Acad;

[Component]
public sealed class PlanModelObjects : IPlanModelObjects
{
    private readonly ISpatialProduct _product;

    private readonly IPlanDrawing _drawing;

    private readonly IPlaceModelProperties _properties;

    private readonly IModelViewCreators _views;

    private readonly IPlanKindLayers _kinds;

    public PlanModelObjects(
        ISpatialProduct product,
        IPlanDrawing drawing,
        IPlaceModelProperties properties,
        IModelViewCreators views,
        IPlanKindLayers kinds)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(drawing);
        Guard.ThrowIf.Argument.IsNull(properties);
        Guard.ThrowIf.Argument.IsNull(views);
        Guard.ThrowIf.Argument.IsNull(kinds);

        _product = product;
        _drawing = drawing;
        _properties = properties;
        _views = views;
        _kinds = kinds;
    }

    public ImmutableArray<IBuildingModelObject> Of(IAcadObject owner, Point3d basePoint)
    {
        Guard.ThrowIf.Argument.IsNull(owner);

        // The drawing's paper list is fetched outside the model read and handed to it for the
        // first-plan check.
        var papers = _drawing.Papers();

        return _product.Read(model => Of(model, owner, basePoint, papers), ImmutableArray<IBuildingModelObject>.Empty);
    }

    private ImmutableArray<IBuildingModelObject> Of(
        SpatialModel model, IAcadObject owner, Point3d basePoint, ImmutableArray<int> papers)
    {
        var plan = model.Plans.OfPaper(owner.AcId.paperId);
        // The result is empty when the paper has no plan, the plan has no level, or another plan
        // of that level comes first among the papers.
        if (plan?.Level is not { } level ||
            model.Plans.FirstOf(level, papers)?.DbId != plan.DbId)
            return ImmutableArray<IBuildingModelObject>.Empty;

        // Positions are offset by the caller's base point and converted from the level's building
        // origin into project coordinates.
        var frame = new LevelFrame(basePoint, BuildingOrigin.Of(model.Buildings, RowRef.BuildingOf(level)));
        var items = ImmutableArray.CreateBuilder<IBuildingModelObject>();

        foreach (var row in model.Places.On(level))
        {
            if (model.Placeables.Of(SpatialKey.Of(row)) is not { } placeable)
                continue;

            items.AddRange(PlaceObjects(owner, frame, placeable, row));
        }

        foreach (var row in model.Rooms.On(level))
        {
            if (SpatialRooms.ContourOf(row) is not { } contour)
                continue;

            // Rooms sit at the base point on the room node layer; their shape is the contour
            // projected through the building origin and extruded to the row height.
            var item = new RoomElementModel(owner.AcId, _views.ForRoom())
            {
                Center = basePoint,
                Layer = _kinds.BodyOf(typeof(PlanRoomNode))
            };
            item.ViewParts.Add(RoomGlass.Of(new RoomBody(frame.Origin.ToProject(contour), row.Height)));
            items.Add(item);
        }

        return items.ToImmutable();
    }

    private IEnumerable<IBuildingModelObject> PlaceObjects(
        IAcadObject owner, LevelFrame frame, IPlaceable placeable, DbSpatialPlace place)
    {
        var origin = frame.Origin;
        var pose = origin.ToProject(new PlanPose(place.X, place.Y, place.Rotation));
        var standing = new Standing(frame.BasePoint + new Point3d(pose.X, pose.Y, place.Height),
            pose.Rotation * Math.PI / 180, _kinds.BodyOf(placeable.Look.WithSign(place.Sign, placeable.SignType)));
        var body = placeable.Body?.Accept(new ModelBodyParts()) ?? ModelBody.Empty;

        // The main element comes first and carries the body's own parts; nothing is built until
        // the caller enumerates this iterator.
        yield return Element(owner, standing, _properties.Of(placeable, place), body.Parts);

        foreach (var (piece, middle, parts) in body.Pieces)
        {
            // Each piece's middle offset is turned about Z by the element's angle before being
            // added, so pieces follow the place rotation.
            var center = standing.Center + middle.GetRotated(Point3d.AxeZ, standing.Angle);
            yield return Element(owner, standing with { Center = center },
                _properties.Of(placeable, place, piece), parts);
        }
    }

    private ElementModel Element(
        IAcadObject owner, Standing at, object? properties, ImmutableArray<IViewPart> parts)
    {
        var result = new ElementModel(owner, _views.ForPlace())
        {
            Center = at.Center,
            PropertiesObject = properties,
            Layer = at.Layer
        };
        result.Rotate(at.Angle, Point3d.AxeZ);
        result.ViewParts.AddRange(parts);
        return result;
    }

    private readonly record struct LevelFrame(Point3d BasePoint, BuildingOrigin Origin);

    /// <summary>
    /// Where and how one element stands; it is copied with a new center for each body piece.
    /// </summary>
    private readonly record struct Standing(Point3d Center, double Angle, AcadSystemLayer Layer);
}
