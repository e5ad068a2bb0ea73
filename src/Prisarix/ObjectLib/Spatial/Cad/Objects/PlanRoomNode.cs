using System;
using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.Spatial.Cad.Localization;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// The cad node of a drawn room: its contour and its centred label.
/// </summary>
[UgoType(7005,Text=SpatialCadLocalizationDictionary.ПомещениеНаПлане,
    Version=3,
    IsVisibleInUgoEditor=false)]
public sealed class PlanRoomNode : PlanNode
{
    private const double TextHeight=3.5;   // the label text, in points of the paper

    private const double ScaleTolerance=1e-6;

    public const int Version=3;

    private string _label=string.Empty;

    public PlanRoomNode(IAcadNet net) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
    }

    /// <summary>The canon of the room the node is drawn for.</summary>
    [UgoProperty]
    public string Label
    {
        get => _label;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _label=value;
        }
    }

    /// <summary>
    /// The paper scale the label has been sized at.
    /// </summary>
    [UgoProperty]
    public double LabelScale { get; set; }

    protected override bool KeepsPaperSize => false;

    public override bool IsDrawnAt(double paperScale)
        => base.IsDrawnAt(paperScale)
           && Math.Abs(LabelScale-paperScale)<=paperScale*ScaleTolerance;

    /// <summary>Whether the node shows the room of the <paramref name="look"/>, by its
    /// canon.</summary>
    public override bool Shows(PlaceLook look)
    {
        Guard.ThrowIf.Argument.IsNull(look);
        return look.Canon==Label;
    }

    /// <summary>
    /// Draws the contour of the look and its centred label at the drawing's
    /// <paramref name="paperScale"/>.
    /// </summary>
    /// <param name="labels">Fits the lines of the label.</param>
    internal void Draw(RoomLook look,double paperScale,PlanLabel labels)
    {
        Guard.ThrowIf.Argument.IsNull(look);
        Guard.ThrowIf.Argument.IsNull(labels);

        Label=look.Canon;
        // The scale is stored so IsDrawnAt can tell later whether the label still fits the
        // drawing's scale.
        LabelScale=paperScale;

        var corners=look.Contour.Points;

        for(var i=0;i<corners.Length;i++)
        {
            var corner=corners[i];
            // The modulo closes the contour: the last corner is joined back to the first, so n
            // corners give n edges.
            var next=corners[(i+1)%corners.Length];

            AddLineToComplex(new Point3d(corner.X,corner.Y,0.0),new Point3d(next.X,next.Y,0.0));
        }

        // A room with no label lines gets only its contour.
        if(!look.Lines.IsEmpty)
            PlanLabel.Draw(this,
                           labels.Centred(look.Lines,TextHeight*paperScale));
    }
}
