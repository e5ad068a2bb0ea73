/*
 * Holds a rectangle of the schema layout: its offset, size, which of its four sides to paint, and
 * the schema objects placed inside it. Draw and SetText work in drawing coordinates, where Y grows
 * toward the edge drawn as BOTTOM. RecalcCoords moves the owned objects into plan coordinates with
 * Y flipped. The Link helpers then join pairs of objects through the trace manager, using their
 * element ids and plan positions. Subclasses add content by overriding Draw, RecalcCoords and
 * LinkObjects.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Reports.SchemaReport;
using Prisarix.Studio.Drawing;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

internal class ARect
{
    /// <summary>
    /// Both statics are shared by every rectangle. When IsUseDefaultStyle is set, SetText uses
    /// FONT_NAME instead of Config.StyleName.
    /// </summary>
    public static string FONT_NAME = System.Drawing.SystemFonts.DefaultFont.FontFamily.Name;
    public static bool IsUseDefaultStyle = false;
    public List<SchemaObject> ObjectList { get; } = new();
    private readonly IAcadTraceManager _acadTraceManager;
    private readonly IAcadNetFactory _netFactory;

    /// <summary>
    /// The trace manager and net factory are resolved once here and used only by
    /// LinkTwoSchemaObjects.
    /// </summary>
    public ARect(Point3d point, double height, double width, SchemaConfigWrp config)
    {
        Guard.ThrowIf.Argument.IsNull(config);
        Coord = point;
        H = height;
        W = width;
        Config = config;
        _acadTraceManager = CwPlatform.ResolveNotNull<IAcadTraceManager>();
        _netFactory = CwPlatform.ResolveNotNull<IAcadNetFactory>();
    }

    public ARect(ARect a)
        : this(a.Coord, a.H, a.W, a.Config)
    {
        Guard.ThrowIf.Argument.IsNull(a);
        // Copies the geometry, Config and sides only. ObjectList starts empty in the copy.
        DrawSides = a.DrawSides;
    }

    public Point3d Coord { get; set; }
    public double H { get; set; }
    public double W { get; set; }
    public AllignSides DrawSides { get; set; } = AllignSides.ALL;

    /// <summary>
    /// DrawSides is a flag set: AddSide ORs flags in and RemoveSide masks them out, so repeated
    /// calls change nothing.
    /// </summary>
    public void AddSide(AllignSides side)
    {
        DrawSides |= side;
    }

    public void RemoveSide(AllignSides side)
    {
        DrawSides &= ~side;
    }

    public SchemaConfigWrp Config { get; }

    /// <summary>
    /// Each flag paints one edge: TOP at y, BOTTOM at y plus H, LEFT at x, RIGHT at x plus W.
    /// </summary>
    public virtual void Draw(IDrawContext context, Point3d basePoint)
    {
        Guard.ThrowIf.Argument.IsNull(context);

        var x = (float)(basePoint.X + Coord.X);
        var y = (float)(basePoint.Y + Coord.Y);
        var width = (float)W;
        var height = (float)H;

        if ((DrawSides & AllignSides.TOP) == AllignSides.TOP)
        {
            context.DrawLine(DrawPens.Black, x, y, x + width, y);
        }

        if ((DrawSides & AllignSides.BOTTOM) == AllignSides.BOTTOM)
        {
            context.DrawLine(DrawPens.Black, x, y + height, x + width, y + height);
        }

        if ((DrawSides & AllignSides.LEFT) == AllignSides.LEFT)
        {
            context.DrawLine(DrawPens.Black, x, y, x, y + height);
        }

        if ((DrawSides & AllignSides.RIGHT) == AllignSides.RIGHT)
        {
            context.DrawLine(DrawPens.Black, x + width, y, x + width, y + height);
        }
    }

    public virtual void LinkObjects()
    {
    }

    /// <summary>
    /// Builds the plan origin with Y flipped. Example: planCoord (1000, 500), basePoint (10, 20)
    /// and Coord (5, 30) give (1015, 450).
    /// </summary>
    public virtual void RecalcCoords(Point3d basePoint, Point3d planCoord)
    {
        var x = planCoord.X + basePoint.X + Coord.X;
        var y = planCoord.Y - basePoint.Y - Coord.Y;
        var newBasePoint = new Point3d(x, y, 0);

        foreach (var obj in ObjectList)
        {
            obj.RecalcCoords(newBasePoint);
        }
    }

    /// <summary>
    /// textPos is relative to the rectangle origin, and the text is centred on it by subtracting
    /// half the measured size. The font height is truncated to an int.
    /// </summary>
    protected void SetText(IDrawContext context, Point3d basePoint, Point3d textPos, string text)
    {
        Guard.ThrowIf.Argument.IsNull(context);

        var x = (float)(basePoint.X + Coord.X);
        var y = (float)(basePoint.Y + Coord.Y);

        var textSize = context.MeasureString(text, IsUseDefaultStyle ? FONT_NAME : Config.StyleName, (int)Config.NoteFontHeight);
        x += (float)textPos.X - (textSize.Width / 2);
        y += (float)textPos.Y - (textSize.Height / 2);
        context.DrawString(text, IsUseDefaultStyle ? FONT_NAME : Config.StyleName, (int)Config.NoteFontHeight, context.Brushes.Black, new System.Drawing.PointF(x, y));
    }

    /// <summary>
    /// Returns null if either object is missing. Otherwise a new net is created for each call, and
    /// the ids and plan positions of both objects are passed, so RecalcCoords should have run
    /// first.
    /// </summary>
    protected OpsSchemaTrace? LinkTwoSchemaObjects(SchemaObject? prevObject, SchemaObject? schemaObject,
        AcadSystemLayer layer, string connectionTooltip, List<Point3d>? pathPoints)
    {
        if (prevObject != null && schemaObject != null)
        {
            return (OpsSchemaTrace?)_acadTraceManager.LinkObjects<OpsSchemaTrace>(_netFactory.NewNet(),
                prevObject.ElementId, schemaObject.ElementId, prevObject.PlanPosition, schemaObject.PlanPosition, 0, 0,
                layer, connectionTooltip, pathPoints);
        }

        return null;
    }

    protected OpsSchemaTrace? LinkTwoShemaObjects(SchemaObject? prevObject, SchemaObject? schemaObject,
        AcadSystemLayer layer, List<Point3d>? pathPoints)
    {
        if (prevObject != null && schemaObject != null)
        {
            return LinkTwoSchemaObjects(prevObject, schemaObject, layer, string.Empty, pathPoints);
        }

        return null;
    }

    /// <summary>
    /// The height of the rectangle minus the configured H1.
    /// </summary>
    public double GetTrainHeight()
    {
        return H - Config.H1;
    }

    /// <summary>
    /// Clears the TOP and BOTTOM flags, which leaves only the left and right sides to be drawn.
    /// </summary>
    internal void RemoveVerticalBounds()
    {
        RemoveSide(AllignSides.TOP);
        RemoveSide(AllignSides.BOTTOM);
    }

    /// <summary>
    /// For Link sockets, Output purpose is checked before Radio, so a radio output socket gets
    /// OutputTrainLayer. Any link type not listed throws.
    /// </summary>
    protected OpsSchemaLayerSettings GetSlotSocketLayer(IOpsSlotSocket slotSocket)
    {
        switch (slotSocket.LinkType)
        {
            case OpsLinkTypeEnum.Link:
                if (slotSocket.BusPurposeEnum == OpsTrainPurpose.Output)
                {
                    return Config.OutputTrainLayer;
                }

                if (slotSocket.ConnectionType == OpsSlotSocketConnectionType.Radio)
                {
                    return Config.RadioTrainLayer;
                }

                return Config.TrainLayer;
            case OpsLinkTypeEnum.Interface:
                if (slotSocket.ConnectionType == OpsSlotSocketConnectionType.Radio)
                {
                    return Config.RadioInterfaceLayer;
                }

                return Config.InterfaceLayer;
            case OpsLinkTypeEnum.Electricity:
                return Config.ElectricLayer;
            case OpsLinkTypeEnum.SerialPort:
                return Config.PortLayer;
            default: throw new ArgumentOutOfRangeException();
        }
    }
}
