/*
 * Places plan objects on layers and switches layer visibility between plan and 3D views. Layer
 * choice for nodes, bodies and notes is delegated to IPlanKindLayers, while the floor layer uses a
 * fixed name. ShowFor3D creates each layer on the paper before setting its visibility, so toggling
 * also ensures the layers exist.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.Common.Guard;
using Prisarix.Utils;
using System;
using System.Collections.Immutable;

[Component]
public sealed class PlanLayers : IPlanLayers
{
    /// <summary>
    /// Complexes are the node kinds shown in plan; BodyCarriers are the kinds whose body layers are
    /// toggled, here only rooms.
    /// </summary>
    private static readonly ImmutableArray<Type> Complexes = [typeof(PlanRoomNode), typeof(PlanBaseNode)];
    private static readonly ImmutableArray<Type> BodyCarriers = [typeof(PlanRoomNode)];

    public const string Signs = "PLAN_SIGNS";
    public const string Devices = "PLAN_DEVICES";
    public const string Bodies = "PLAN_3D";
    public const string Floor = "PLAN_FLOOR";

    private readonly IAcadLayerService _layers;
    private readonly ICwCadLayerManager _layerManager;
    private readonly ICwDatabaseInfo _database;
    private readonly IPlanKindLayers _kinds;

    public PlanLayers(IAcadLayerService layers, ICwCadLayerManager layerManager, ICwDatabaseInfo database, IPlanKindLayers kinds)
    {
        ThrowIf.Argument.IsNull(layers, nameof(layers));
        ThrowIf.Argument.IsNull(layerManager, nameof(layerManager));
        ThrowIf.Argument.IsNull(database, nameof(database));
        ThrowIf.Argument.IsNull(kinds, nameof(kinds));

        _layers = layers;
        _layerManager = layerManager;
        _database = database;
        _kinds = kinds;
    }

    /// <summary>
    /// True when the database's paper view is the 3D window.
    /// </summary>
    public bool IsIn3D => _database.GetPaperViewId() == ViewsEnum.csPaper3DWnd;

    /// <summary>
    /// In 3D the complex and note layers are hidden and the room body layer is shown; in plan it is
    /// the reverse. The floor layer is hidden in both cases.
    /// </summary>
    public void ShowFor3D(int paperId, bool in3D)
    {
        foreach (var kind in Complexes)
        {
            Show(paperId, _kinds.Of(kind), visible: !in3D);
        }

        foreach (var carrier in BodyCarriers)
        {
            Show(paperId, _kinds.BodyOf(carrier), visible: in3D);
        }

        Show(paperId, _kinds.Notes, visible: !in3D);
        Show(paperId, Layer(Floor), visible: false);
    }

    public void Put(IPlanNode node)
    {
        ThrowIf.Argument.IsNull(node, nameof(node));
        _layers.SetObjectLayer(node, _kinds.Of(node.GetType()));
    }

    public void PutBody(PlanBodyNode body, PlanNode owner)
    {
        ThrowIf.Argument.IsNull(body, nameof(body));
        ThrowIf.Argument.IsNull(owner, nameof(owner));
        _layers.SetObjectLayer(body, _kinds.BodyOf(owner.GetType()));
    }

    public void PutNote(IAcadNode note)
    {
        ThrowIf.Argument.IsNull(note, nameof(note));
        _layers.SetObjectLayer(note, _kinds.Notes);
    }

    public void PutFloor(PlanFloorContour contour)
    {
        ThrowIf.Argument.IsNull(contour, nameof(contour));
        _layers.SetObjectLayer(contour, Layer(Floor));
    }

    /// <summary>
    /// A node holds its sign layer when it sits on the layer IPlanKindLayers gives its type. A
    /// PlanSignNode also counts when it is on any layer other than the four core ones, so a sign on
    /// PLAN_FLOOR does not count.
    /// </summary>
    public bool HoldsSign(IPlanNode node)
    {
        ThrowIf.Argument.IsNull(node, nameof(node));
        var layer = node.LayerName;

        return layer == _kinds.Of(node.GetType()).LayerName
            || (node is PlanSignNode && layer is not (Signs or Devices or Bodies or Floor));
    }

    /// <summary>
    /// Creates the layer on the paper first, then sets visibility by layer name.
    /// </summary>
    private void Show(int paperId, AcadSystemLayer layer, bool visible)
    {
        _layers.CreateLayer(paperId, layer);
        _layerManager.SetLayerVisibility(layer.LayerName, visible);
    }

    private static AcadSystemLayer Layer(string name) => new(name, CwColor.None);
}
