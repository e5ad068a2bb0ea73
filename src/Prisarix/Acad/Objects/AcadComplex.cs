using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Objects;

/// <summary>
/// A complex: one drawing object that groups other drawing objects (by their ObjectId) and its own
/// sub-entities (lines, texts, circles...), moved and rotated as a whole. Every member opens the
/// data access of the complex for the one call.
/// </summary>
[Serializable]
public class AcadComplex : AcadNode, IAcadComplex
{
    public new const int Version = 3;

    /// <summary>
    /// How the grips of a complex are shown in the drawing.
    /// </summary>
    public enum ComplexGripMode
    {
        /// <summary>One grip for the whole complex.</summary>
        SimpleGrip,

        /// <summary>The grips of the objects inside the complex as well.</summary>
        AdvancedGrip,
    }

    public AcadComplex(IAcadNet net) : base(net)
    {
    }

    /// <summary>
    /// The complex is picked with one grip (true) or its objects can be picked one by one.
    /// </summary>
    public bool IsSingleGripMode
    {
        get
        {
            using var wo = GetDataAccess();
            return wo.WoComplex.GetSingleGripMode();
        }
        set
        {
            using var wo = GetDataAccess();
            wo.WoComplex.SetSingleGripMode(value);
        }
    }

    /// <summary>
    /// Grip mode kept with the object's data; it is written by <see cref="AcadObject.SaveMe"/>.
    /// </summary>
    [UgoProperty]
    public ComplexGripMode GripMode { get; set; } = ComplexGripMode.SimpleGrip;

    /// <summary>
    /// The object of the complex is independent of its owner in the drawing.
    /// </summary>
    public virtual bool IsIndependent
    {
        get
        {
            using var wo = GetDataAccess();
            return ((IWoWorker)wo.Wrapper).Independence;
        }
    }

    /// <summary>
    /// Position of the complex (its center) in model space; setting it moves the whole complex.
    /// </summary>
    public Point3d ComplexPosition
    {
        get
        {
            using var wo = GetDataAccess();
            return wo.WoComplex.ComplexCenter;
        }
        set
        {
            using (var wo = GetDataAccess())
            {
                wo.WoComplex.ComplexCenter = value;
                wo.WoComplex.ProcessComplexMove();
            }
            UpdateView();
        }
    }

    /// <summary>
    /// Rebuilds the complex from its current content after objects were added or removed, and
    /// redraws it.
    /// </summary>
    public void RefreshComplexContent()
    {
        using (var wo = GetDataAccess())
        {
            wo.WoComplex.InitComplexCreate();
        }
        UpdateView();
    }

    /// <summary>
    /// Called when the graphics of an object inside the complex changed (e.g. a note got another
    /// font); the base complex only redraws itself.
    /// </summary>
    public virtual void OnChildrenGraphicsChanged()
    {
        UpdateView();
    }

    /// <summary>
    /// The centre of the complex: the same point as <see cref="ComplexPosition"/>.
    /// </summary>
    public Point3d GetComplexCenter() => ComplexPosition;

    /// <summary>
    /// Sets the alpha of the complex's child graphics: 255 is opaque, 0 fully transparent.
    /// </summary>
    public void SetSubEntitiesTransparency(int alpha)
    {
        using var wo = GetDataAccess();
        wo.WoComplex.SetSubEntitiesTransparency(alpha);
    }

    /// <summary>
    /// Turns the complex so that its X axis points along <paramref name="direction"/>, then redraws it.
    /// </summary>
    public void Rotate(Point3d direction)
    {
        using (var wo = GetDataAccess())
        {
            wo.WoComplex.ComplexRotate(direction);
        }
        UpdateView();
    }

    public void ShowSubView()
    {
        using var wo = GetDataAccess();
        wo.WoComplex.ShowComplexSubView();
    }

    public void HideSubView()
    {
        using var wo = GetDataAccess();
        wo.WoComplex.HideComplexSubView();
    }

    public bool IsShowSubView()
    {
        using var wo = GetDataAccess();
        return wo.WoComplex.IsShowComplexSubView();
    }

    public void AddObjectToComplex(ObjectId objectId)
    {
        using var wo = GetDataAccess();
        wo.WoComplex.AddObjectToComplex(objectId);
    }

    public virtual void RemoveObjectFromComplex(ObjectId objectId)
    {
        using var wo = GetDataAccess();
        wo.WoComplex.RemObjectFromComplex(objectId);
    }

    /// <summary>
    /// The drawing objects grouped by the complex.
    /// </summary>
    public List<ObjectId> GetComplexObjList()
    {
        using var wo = GetDataAccess();
        return (wo.WoComplex.GetComplexObjList() ?? Array.Empty<ObjectId>()).ToList();
    }

    /// <summary>
    /// Empties the complex: it groups no objects afterwards.
    /// </summary>
    public void Clear()
    {
        using var wo = GetDataAccess();
        wo.WoComplex.SetComplexFromObjList(Array.Empty<ObjectId>());
    }

    /// <summary>
    /// Breaks the complex up; the objects it grouped stay in the drawing.
    /// </summary>
    public void ExplodeComplex()
    {
        using var wo = GetDataAccess();
        wo.WoComplex.CwExplode();
    }

    /// <summary>
    /// Scales the view of the complex about its centre by the factor; the direction vector grows
    /// with it, so its length tells the scale the complex is drawn at.
    /// </summary>
    public void ScaleView(double scaleFactor)
    {
        using var wo = GetDataAccess();
        wo.WoComplex.ComplexScaleView(scaleFactor);
    }

    public Point3d GetDirection()
    {
        using var wo = GetDataAccess();
        return wo.WoComplex.GetDirection();
    }

    public Point3d GetCenter()
    {
        using var wo = GetDataAccess();
        return wo.WoComplex.ComplexCenter;
    }

    /// <summary>
    /// Corners of the box that bounds the complex, in model space.
    /// </summary>
    public void CalcBoundBox(out Point3d minPoint, out Point3d maxPoint)
    {
        minPoint = default;
        maxPoint = default;
        using var wo = GetDataAccess();
        wo.WoComplex.CalcComplexBoundBox(ref minPoint, ref maxPoint);
    }

    public ErrCode AddLineToComplex(Point3d startPoint, Point3d endPoint)
    {
        using var wo = GetDataAccess();
        return wo.WoComplex.AddLineToComplex(startPoint, endPoint);
    }

    public ErrCode AddCircleToComplex(Point3d center, double radius, Point3d normal)
    {
        using var wo = GetDataAccess();
        return wo.WoComplex.AddCircleToComplex(center, radius, normal);
    }

    public ErrCode AddArcToComplex(Point3d center, double radius, double startAngle, double endAngle)
    {
        using var wo = GetDataAccess();
        return wo.WoComplex.AddArcToComplex(center, radius, startAngle, endAngle);
    }

    public ErrCode AddEllipseToComplex(Point3d center, Point3d normal, Point3d majorAxis, double radiusRatio)
    {
        using var wo = GetDataAccess();
        return wo.WoComplex.AddEllipseToComplex(center, normal, majorAxis, radiusRatio);
    }

    public ErrCode AddTextToComplex(Point3d position, Point3d direction, string text, string fontName, double fontHeight)
    {
        using var wo = GetDataAccess();
        return wo.WoComplex.AddTextToComplex(position, direction, text, fontName, fontHeight);
    }

    public ErrCode AddDimensionToComplex(string dimStyle, double rotation, Point3d xLine1Point, Point3d xLine2Point,
        Point3d dimLinePoint, string dimText, double dimScale)
    {
        using var wo = GetDataAccess();
        return wo.WoComplex.AddDimensionToComplex(dimStyle, rotation, xLine1Point, xLine2Point, dimLinePoint, dimText, dimScale);
    }

    public ErrCode AddDimensionToComplex(string dimStyle, bool useXAxis, Point3d definingPoint, Point3d leaderEndPoint,
        Point3d origin, string dimText, double dimScale)
    {
        using var wo = GetDataAccess();
        return wo.WoComplex.AddDimensionToComplex(dimStyle, useXAxis, definingPoint, leaderEndPoint, origin, dimText, dimScale);
    }
}
