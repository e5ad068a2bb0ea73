/*
 * Models a building contour with an integer number, a name, and a height that defaults to 3300. It
 * is drawn as a vertical extrusion of its outline. Setting Id or Name also records the value in a
 * shared platform cache, and Id is echoed into CircleText. The building is fixed as opaque to
 * CCTV, sound and light.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.Extensions;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Contours;

/// <summary>
/// Контур Здания
/// </summary>
[UgoType(130,
    Text = CaeProjectLocalizationDictionary.КонтурЗдания,
    Version = 7,
    IsVisibleInUgoEditor = false,
    IsShowInPropPage = true
)]
[DebuggerDisplay("ID: {" + nameof(Id) + "}, Name: {" + nameof(Name) + "}")]
public sealed class BimBuildingAreaContour : BimAreaContour, IBimBuildingAreaContour
{
    private int _id;
    private string _name;
    /// <summary>
    /// Hides the base Version 6 and matches the Version given in the UgoType attribute.
    /// </summary>
    public new const int Version = 7;
    private double _height = 3300;

    public BimBuildingAreaContour(IAcadNet net) : base(net)
    {
    }

    /// <summary>
    /// Идентификатор здания
    /// </summary>
    [UgoProperty]
    [Property(Text = CaeProjectLocalizationDictionary.НомерЗдания, Category = CadToolwareLocalizationDictionary.Text, TypeConverter = typeof(BuildingIndexValuesProvider))]
    [PropertyOrder(100)]
    public int Id
    {
        get => _id;
        set
        {
            // Negative numbers are stored as 0, so -5 becomes 0, and the cache and CircleText
            // receive the clamped value.
            _id = value >= 0 ? value : 0;
            CircleText = _id.ToString();
            CwPlatform.ResolveNotNull<IBuildingIdsCache>().Add(_id);
            NotifyPropertyChanged(nameof(Id));
        }
    }

    [UgoProperty]
    [Property(Text = CadToolwareLocalizationDictionary.Name, Category = CadToolwareLocalizationDictionary.Text, TypeConverter = typeof(BuildingDescriptionValuesProvider))]
    [PropertyOrder(110)]
    public override string Name
    {
        get => _name;
        set
        {
            _name = value;
            // The name is passed to the descriptions cache exactly as assigned, with no blank
            // check.
            CwPlatform.ResolveNotNull<IBuildingDescriptionsCache>().Add(_name);
            NotifyPropertyChanged(nameof(Name));
        }
    }

    [UgoProperty]
    [Property(Text = CadToolwareLocalizationDictionary.Height, Category = CadToolwareLocalizationDictionary.Text)]
    [PropertyOrder(120)]
    public override double Height
    {
        get => _height;
        set
        {
            // A negative height is ignored and the previous value stays. A height of 0 makes
            // drawing fall back to the base view.
            if (value < 0)
            {
                return;
            }
            _height = value;
        }
    }

    protected override List<IViewPart> GetGraphicDefaultViewParts()
    {
        List<IViewPart> viewParts = new();
        SectionTraceViewPart section = new(true);
        PolyLineSectionItem item = new();

        // With zero height the base class draws the contour instead of the extrusion.
        if (Height.IsZero())
        {
            return base.GetGraphicDefaultViewParts();
        }

        // An outline with no points gives an empty list of view parts.
        if (CurvePnts.Count is 0)
        {
            return viewParts;
        }

        foreach (Point3d pnt in CurvePnts)
        {
            // The outline is flattened to z = 0 and swept along the path from (0,0,0) to
            // (0,0,Height). For example, the default height of 3300 raises a prism of that height
            // above the plan.
            item.Points.Add(new Point3d(pnt.X, pnt.Y, 0));
        }

        section.SectionItem = item;
        section.CurvePoints.Add(new Point3d(0, 0, 0));
        section.CurvePoints.Add(new Point3d(0, 0, Height));
        viewParts.Add(section);

        return viewParts;
    }

    #region ICctvTransparentContour

    public override bool IsCctvTransparent => false;

    #endregion

    #region ISoundTransparentContour

    public override bool IsSoundTransparent => false;

    #endregion

    /// <inheritdoc />
    public override bool IsLightTransparent => false;
}
