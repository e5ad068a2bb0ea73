using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.Acad.ViewParts;
using Prisarix.CAE.Model.Markers;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Cad.Localization;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// The cad node of a placed sign: it keeps the cached object it shows, its body canon,
/// label, group and mounting height, and is drawn with the parts of its body.
/// </summary>
public abstract class PlanSignNode : ScsVerticalCableObject, IPlanNode
{
    private const int LinksPerPoint=10;

    private const double HeightTolerance=1e-3;

    private readonly Func<IPlanTooltips> _tooltips;
    private readonly Func<IPlanSignBodies> _bodies;

    /// <summary>The version of the sign's UGO data.</summary>
    public const int Version=15;

    protected PlanSignNode(IAcadNet net)
        : this(net,CwPlatform.ResolveNotNull<IContainer>(),
               CwPlatform.ResolveNotNull<IPlanTooltips>,
               CwPlatform.ResolveNotNull<IPlanSignBodies>)
    {
        Guard.ThrowIf.Argument.IsNull(net);
    }

    private string _objectTable=string.Empty;
    private string _hash=string.Empty;
    private string _group=string.Empty;
    private string _label=string.Empty;
    private string _bodyCanon=string.Empty;

    /// <summary>The view parts the node is drawn with.</summary>
    internal ImmutableArray<IViewPart> Parts { get; set; }=ImmutableArray<IViewPart>.Empty;

    protected PlanSignNode(IAcadNet net,IContainer container,
                           Func<IPlanTooltips> tooltips,Func<IPlanSignBodies> bodies)
        : base(net,container)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(container);
        Guard.ThrowIf.Argument.IsNull(tooltips);
        Guard.ThrowIf.Argument.IsNull(bodies);

        _tooltips=tooltips;
        _bodies=bodies;
    }

    /// <summary>The table of the cached object the node shows.</summary>
    [UgoProperty]
    public string ObjectTable
    {
        get => _objectTable;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _objectTable = value;
        }
    }

    /// <summary>The id of the cached object within the table.</summary>
    [UgoProperty]
    public int ObjectId { get; set; }

    /// <summary>The part of the cached object.</summary>
    [UgoProperty]
    public int ObjectPart { get; set; }

    /// <summary>The version of the cached data the node was drawn from.</summary>
    [UgoProperty]
    public string Hash
    {
        get => _hash;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _hash = value;
        }
    }

    /// <summary>
    /// The mounting height of the sign, in millimetres.
    /// </summary>
    [UgoProperty]
    public double Height
    {
        get => MountingHeightMm;
        set => MountingHeightMm=value;
    }

    /// <summary>
    /// The mounting height in metres; in millimetres it is <see cref="Height"/>.
    /// </summary>
    [Obsolete("The height is kept by Height, in mm")]
    public override double MountingHeight
    {
        // Metres and millimetres share one stored value, so setting either updates Height.
        get => MountingHeightMm/1000.0;
        set => MountingHeightMm=value*1000.0;
    }

    /// <summary>The group shown under the label.</summary>
    [UgoProperty]
    public string Group
    {
        get => _group;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _group = value;
        }
    }

    /// <summary>The label of the sign, kept by the node itself.</summary>
    [UgoProperty]
    public override string Label
    {
        get => _label;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _label=value;
        }
    }

    /// <summary>The canon of the body the sign carries.</summary>
    [UgoProperty]
    public string BodyCanon
    {
        get => _bodyCanon;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _bodyCanon=value;
        }
    }

    /// <summary>The cached-object key the data came from, none until cached.</summary>
    public SpatialKey Key
        => !string.IsNullOrEmpty(ObjectTable)
               ? new SpatialKey(ObjectTable,ObjectId,ObjectPart)
               : SpatialKey.Empty;

    /// <summary>The placing of the node, read off its UGO element
    /// (see <see cref="PoseOf"/>).</summary>
    public PlanPose Pose
    {
        get
        {
            using(var access=GetDataAccess())
                return PoseOf(access.WoElement);
        }
    }

    /// <remarks>A sign is never a spec.</remarks>
    public override bool IsSpec
    {
        get => false;
        set { }
    }

    /// <remarks>Always 0.</remarks>
    public override int DbId
    {
        get => 0;
        set { }
    }

    /// <remarks>Ignored: a sign is never part of marking mode.</remarks>
    public override bool IsDoMarking
    {
        get => false;
        set { }
    }

    public SignStand? Stand
        => new SignStand(Ugo,Height);

    /// <summary>The lines of the label, made of the label and the group:
    /// <see cref="MarkLook.LinesOf(string,string)"/>.</summary>
    public ImmutableArray<string> Lines
        => MarkLook.LinesOf(Label,Group);

    /// <summary>The UGO name of the node's object, empty when it has no id.</summary>
    public string Ugo
    {
        get
        {
            // A node with no object id has no UGO data to read.
            if(!AcId.IsNull)
                return UgoOf(Net.ObjectDataAccess,AcId);

            return string.Empty;
        }
    }

    /// <summary>Whether the node has no main connection point.</summary>
    public bool LacksConnectionPoint
    {
        get
        {
            var unused=Point3d.Zero;
            var link=0;

            // The point and link filled by the call are not needed; only whether a main point was
            // found counts.
            return !GetMainCpInfo(out unused,out link);
        }
    }

    /// <summary>Half the body's diagonal: how far its corners reach from the middle.</summary>
    public virtual double Reach => 0.0;

    /// <summary>Whether the centre of the 3D view is at the mounting height.</summary>
    public bool StandsAtHeight
        => Math.Abs(GetCenter3DHeight()-MountingHeightMm)<=HeightTolerance;

    /// <summary>
    /// Whether the view is updated: a sign with a body canon but no parts yet is updated
    /// only when its body could be restored.
    /// </summary>
    protected override bool DoUpdateView
    {
        get
        {
            // A sign with no body canon has nothing to restore, so it always updates.
            if(BodyCanon.Length==0)
                return true;

            if(!Parts.IsEmpty)
                return true;

            // Restoring the body may fill the parts; when it fails the view is left as it stands
            // rather than drawn without its body.
            return _bodies.Invoke().Restore(this);
        }
    }

    /// <summary>Whether the node is to be drawn at the given paper scale: a sign is
    /// always drawn.</summary>
    public bool IsDrawnAt(double paperScale)
        => true;

    /// <summary>Whether the placed object carries the body: by its canon.</summary>
    public bool Carries(PlanBody body)
        => BodyCanon==(body?.Canon??string.Empty);

    /// <summary>
    /// Fits the body to the given size; whether the size changed. A plain sign has no
    /// size of its own.
    /// </summary>
    public virtual bool Fit(SignSize? size)
        => false;

    /// <summary>
    /// Redraws the node's view.
    /// </summary>
    public void ShowBody()
        => UpdateView(false);

    /// <summary>
    /// Stores the key and the data version of the cached object the node shows.
    /// </summary>
    public void Cache(SpatialKey key,string hash)
    {
        Guard.ThrowIf.Argument.IsNull(hash);

        // An empty key keeps an empty table, which is what makes Key read back as empty.
        ObjectTable=key.IsEmpty?string.Empty:key.Table;
        ObjectId=key.Id;
        ObjectPart=key.Part;
        Hash=hash;
    }

    /// <summary>
    /// Puts a connection point on the node when it has none.
    /// </summary>
    public void AddConnectionPoint()
    {
        // Only one main point is added; a node that already has one keeps it.
        if(!LacksConnectionPoint)
            return;

        using(var access=GetDataAccess())
            access.WoLinks.AddConnectionPoint(Point3d.Zero,
                                              ConnectionType.ConnectionTypeUnknown,0,LinksPerPoint);
    }

    /// <summary>Turns the body by the given angle, in degrees counterclockwise.</summary>
    public void Turn(double degrees)
    {
        // The angle is turned into a unit direction vector: 90 degrees gives (0, 1, 0).
        var angle=degrees*Math.PI/180.0;

        SetUgoRotation(new Point3d(Math.Cos(angle),Math.Sin(angle),0.0));
    }

    /// <summary>
    /// A copy keeps no cached object: the key and the version are cleared and the node
    /// is saved.
    /// </summary>
    public override void OnWoCopied()
    {
        // A copy would otherwise point at the same cached object as its source; clearing the key
        // leaves it uncached until cached again.
        Cache(SpatialKey.Empty,string.Empty);

        // The cleared key and version are saved on the copy's own data.
        this.SaveMe();
    }

    /// <summary>
    /// The tooltip of the cached object the node shows, or the base one when there is none.
    /// </summary>
    protected override string GetTooltipString()
    {
        var text=_tooltips.Invoke().Of(Key);

        // An empty tooltip, as for an uncached key, falls back to the base text.
        return text.Length>0 ? text : base.GetTooltipString();
    }

    /// <summary>
    /// The node has no building model object.
    /// </summary>
    protected override IBuildingModelObject? GetElementBuildingModelObject()
        => null!;

    /// <remarks>
    /// The node is drawn with its <see cref="Parts"/>.
    /// </remarks>
    protected override bool TryGetCustomGraphic(out List<IViewPart>? viewParts)
    {
        // A fresh list is handed out each time, so changes to it never reach Parts.
        viewParts=Parts.ToList();

        return true;
    }

    /// <summary>
    /// The pose of a UGO element: its centre and the angle of its rotation, in degrees.
    /// </summary>
    internal static PlanPose PoseOf(IWoCadElement element)
    {
        Guard.ThrowIf.Argument.IsNull(element);

        var center=element.Center;
        var rotation=element.Rotation;

        return new PlanPose(center.X,center.Y,
                            PlanPose.Normalize(Math.Atan2(rotation.Y,rotation.X)*180.0/Math.PI));
    }

    /// <summary>The height the data keep, 0 when there is none.</summary>
    internal static double HeightOf(global::Prisarix.Cad.DataContainers.IDsData fields)
        => fields?.GetValue("Height") is global::Cad.Impl.DataContainers.IDsValue<double> value
               ? value.Value
               : 0.0;

    /// <summary>The UGO name behind the id, empty when there is none.</summary>
    internal static string UgoOf(IObjectDataAccessComponent objects,GlobalId id)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        WoUgoData data=default;

        // Any error code other than Ok gives an empty name instead of throwing.
        if(objects.GetUgoData(id,out data)!=ErrCode.Ok)
            return string.Empty;

        return data.UgoName??string.Empty;
    }
}

/// <summary>
/// A sign whose body takes a fitted width and depth.
/// </summary>
public abstract class PlanStretchSignNode : PlanSignNode, IStretchObject
{
    private const double SizeTolerance=1e-3;

    public new const int Version=15;

    protected PlanStretchSignNode(IAcadNet net) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
    }

    protected PlanStretchSignNode(IAcadNet net,IContainer container,
                                  Func<IPlanTooltips> tooltips,Func<IPlanSignBodies> bodies)
        : base(net,container,tooltips,bodies)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(container);
        Guard.ThrowIf.Argument.IsNull(tooltips);
        Guard.ThrowIf.Argument.IsNull(bodies);
    }

    /// <summary>The fitted width of the body.</summary>
    [UgoProperty]
    public override double Width
    {
        get;
        set;
    }

    /// <summary>The fitted depth of the body.</summary>
    [UgoProperty]
    public override double Depth
    {
        get;
        set;
    }

    double IStretchObject.StretchSizeX => Width;

    double IStretchObject.StretchSizeY => Depth;

    /// <remarks>Half the body's diagonal at the fitted size.</remarks>
    public override double Reach
        => Math.Sqrt(Width*Width+Depth*Depth)/2.0;

    /// <summary>
    /// Takes on the given size, none being 0 by 0; whether the size changed.
    /// </summary>
    public override bool Fit(SignSize? size)
    {
        // No size fits the body to 0 by 0.
        var width=size?.Width??0.0;
        var depth=size?.Depth??0.0;

        // Changes within 0.001 in both sizes count as no change, so the caller need not redraw for
        // them.
        if(Math.Abs(width-Width)<=SizeTolerance&&
           Math.Abs(depth-Depth)<=SizeTolerance)
            return false;

        Width=width;
        Depth=depth;

        return true;
    }
}
