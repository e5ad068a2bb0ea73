/*
 * Draws the plan node for one placed item by visiting its look. Marks become sign elements that
 * are sized and labelled from the look; bases and rooms become complex elements drawn at the paper
 * scale. Every created node is put on its kind's layer. When the item has a body, a sign gets it
 * as parts, while a complex gets a separate body object added to it and placed on the body layer.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Immutable;

internal sealed class PlanNodePainter : IPlaceLookVisitor<IPlanNode?>
{
    private readonly PlanTools _tools;
    private readonly IAcadNet _net;
    private readonly PlanItem _item;
    private readonly double _paperScale;

    public PlanNodePainter(PlanTools tools, IAcadNet net, PlanItem item, double paperScale)
    {
        ThrowIf.Argument.IsNull(tools, nameof(tools));
        ThrowIf.Argument.IsNull(net, nameof(net));
        ThrowIf.Argument.IsNull(item, nameof(item));

        _tools = tools;
        _net = net;
        _item = item;
        _paperScale = paperScale;
    }

    /// <summary>
    /// Insertion point for complexes and bodies: the item pose flattened to Z = 0.
    /// </summary>
    private Point3d Point => new(_item.Pose.X, _item.Pose.Y, 0);

    public IPlanNode? Mark(MarkLook look)
    {
        ThrowIf.Argument.IsNull(look, nameof(look));

        var sign = _tools.Elements.Create(_net, look, _item.Pose);
        // Returns null rather than throwing when no sign element can be made for the look.
        if (sign == null)
            return null;

        sign.Height = _item.Height;
        sign.Group = look.Group;
        sign.Label = look.Label;
        sign.Fit(look.Size);

        _tools.Layers.Put(sign);
        // A null body clears the sign's body canon and parts.
        PlanSignBody.Put(sign, _item.Body);

        return sign;
    }

    public IPlanNode? Base(BaseLook e)
    {
        var node = Create<PlanBaseNode>();
        node.Draw(_paperScale);
        return Carrying(node);
    }

    public IPlanNode? Room(RoomLook look)
    {
        ThrowIf.Argument.IsNull(look, nameof(look));

        var node = Create<PlanRoomNode>();
        node.Draw(look, _paperScale, _tools.Labels);
        return Carrying(node);
    }

    /// <summary>
    /// Unlike signs, a complex that fails to be created throws.
    /// </summary>
    private T Create<T>() where T : PlanNode =>
        _tools.Factory.CreateComplexElement<T>(_net, Point)
        ?? throw new InvalidOperationException($"{typeof(T).Name} is not created");

    private PlanNode Carrying(PlanNode node)
    {
        _tools.Layers.Put(node);

        var body = _item.Body;
        if (body == null)
            return node;

        // Body parts are built at the body's elevation, whereas sign parts use zero; the body is
        // saved before its id is resolved and added to the complex.
        var bodyNode = _tools.Factory.CreateObject<PlanBodyNode>(_net, default, Point, 0, default);
        bodyNode.Canon = body.Canon;
        bodyNode.Parts = body.Shape.Accept(new PlanBodyParts(body.Elevation));
        bodyNode.SaveMe();

        node.AddObjectToComplex(_net.ObjectDataAccess.GetObjectIdByGlobalId(bodyNode.AcId));
        node.RefreshComplexContent();
        // The body layer is chosen by the owner's type, after the complex content is refreshed.
        _tools.Layers.PutBody(bodyNode, node);

        return node;
    }
}
