/*
 * Schema node that places a block for a device or for a named block at its plan position, then
 * draws its children in turn. RecalcCoords must run before Draw, because Draw places the element
 * at PlanPosition, which RecalcCoords computes. The drawing services are resolved from CwPlatform
 * when the object is built.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Reports.SchemaReport;
using Prisarix.SCS;
using Prisarix.Studio.Drawing;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

internal class SchemaObject
{
    private readonly IAcadLayerService _acadLayerService;
    private readonly Acad.Net.IAcadNetFactory _netFactory;
    private readonly Acad.Interop.NativeComponent.IWoUgoManager _woUgoManager;
    private readonly IWoObjectFactory _woObjectFactory;

    public List<SchemaObject> Children { get; } = [];

    public SchemaObject(IBusDevice device, Point3d coord, AcadSystemLayer layer)
    {
        Layer = layer;
        Device = device;
        Coord = coord;
        _woObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
        _acadLayerService = CwPlatform.ResolveNotNull<IAcadLayerService>();
        _woUgoManager = CwPlatform.ResolveNotNull<Acad.Interop.NativeComponent.IWoUgoManager>();
        _netFactory = CwPlatform.ResolveNotNull<Acad.Net.IAcadNetFactory>();
    }

    public SchemaObject(Point3d coord, AcadSystemLayer layer) : this(null, coord, layer)
    {
    }

    /// <summary>
    /// Room name of the device's RoomContour, or an empty string when there is no device or no such
    /// contour.
    /// </summary>
    public string RoomNumber
    {
        get
        {
            var result = string.Empty;
            if (Device == null)
                return result;

            var contour = Device.GetContour<RoomContour>();
            if (contour != null)
            {
                result = contour.RoomName;
            }

            return result;
        }
    }

    public virtual void Draw(IDrawContext context)
    {
        ObjectId ugoId = default;
        WoUgoData ugoData = default;
        // An object without a device looks its block up by BlockName. An object with a device
        // copies the device's own UGO view into the database, and returns without drawing anything
        // when the device has none.
        if (Device == null)
        {
            if (_woUgoManager.GetUgoData(BlockName, out ugoData) == ErrCode.Success)
            {
                _woUgoManager.GetUgoId(out ugoId, ugoData.FileName, ugoData.UgoName);
            }
        }
        else
        {
            GlobalId id = Device.UgoId;
            if (id.IsNull)
                return;

            ugoId = _woUgoManager.CopyUgoViewToDb(id, string.Empty);
        }

        if (!ugoId.IsNull)
        {
            // Nothing more is drawn, children included, when the factory does not return an
            // OpsSchemaElement.
            if (_woObjectFactory.CreateObject(_netFactory.NewNet(), ugoId,
                    typeof(OpsSchemaElement), PlanPosition, 0.0, new Point3d(0, 0, 1)) is not OpsSchemaElement element)
                return;

            ElementId = element.AcId;
            if (Layer != null)
                _acadLayerService.SetObjectLayer(element, Layer);
            if (Device != null)
                element.Tooltip = Device.GetObjectTooltip(0);
            element.Save();
        }

        foreach (SchemaObject child in Children)
            child.Draw(context);
    }

    public GlobalId ElementId { get; set; }
    public string BlockName { get; set; }
    public IBusDevice Device { get; }
    public Point3d Coord { get; set; }
    public Point3d PlanPosition { get; set; }

    /// <summary>
    /// Plan X adds the offset and plan Y subtracts it, so schema Y grows downward: base (100, 200)
    /// with Coord (10, 30) gives (110, 170). Children get the same base point, so their Coord is
    /// measured from it and not from the parent.
    /// </summary>
    internal void RecalcCoords(Point3d point)
    {
        double resultX = point.X + Coord.X;
        double resultY = point.Y - Coord.Y;
        var result = new Point3d(resultX, resultY);
        PlanPosition = result;

        foreach (SchemaObject child in Children)
            child.RecalcCoords(point);
    }

    public AcadSystemLayer Layer { get; }
    public int TrainIndex { get; set; }
    public int FreeRightIndex { get; set; }
}
