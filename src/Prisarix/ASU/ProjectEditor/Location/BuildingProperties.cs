/*
 * Shows a building's origin (X, Y and rotation) as three ordered property-grid entries, added to
 * the base system-element properties. Each getter reads the current origin from the model's
 * territories. Each setter copies that origin, replaces one member using a `with` expression, and
 * writes the copy back through SetOrigin, so the other two members keep their current values.
 */
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial.Db.Localization;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Свойства здания: его точка координат.</summary>
public sealed class BuildingProperties : SystemElementProperties
{
    readonly AsuProjectModel _model;
    readonly DbAsuSystemElement _building;

    public BuildingProperties(AsuProjectModel model, DbAsuSystemElement building, IEditorDialogs dialogs)
        : base(model, building, dialogs)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(building, nameof(building));
        _model = model;
        _building = building;
    }

    [PropertyOrder(5)]
    [Property(Text = SpatialDbLocalizationDictionary.X)]
    public double X { get => Origin.X; set => _model.Territories.SetOrigin(_building, Origin with { X = value }); }

    [PropertyOrder(6)]
    [Property(Text = SpatialDbLocalizationDictionary.Y)]
    public double Y { get => Origin.Y; set => _model.Territories.SetOrigin(_building, Origin with { Y = value }); }

    [PropertyOrder(7)]
    [Property(Text = SpatialDbLocalizationDictionary.Rotation)]
    public double Rotation { get => Origin.Rotation; set => _model.Territories.SetOrigin(_building, Origin with { Rotation = value }); }

    /// <summary>
    /// The origin is fetched anew on every access and never cached, so a getter called after any
    /// setter sees the stored result.
    /// </summary>
    BuildingOrigin Origin => _model.Territories.OriginOf(_building);
}
