/*
 * Serves as the base for area-hierarchy contours. It adds a Name that raises a change notification
 * on every set, a Height, and CCTV, sound and light transparency flags, all virtual so concrete
 * contours can override them. IsRectOnPlan is fixed to false.
 */
using System.ComponentModel;

using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.Acad.RayTracing;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.Extensions;
using Prisarix.Kit.Localization;
using Prisarix.Reflection;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Contours;

/// <summary>
/// Объект-контур иерархии областей
/// </summary>
public abstract class BimAreaContour : AcadContour, IBimAreaContour, ILightTransparentContour
{
    protected BimAreaContour(IAcadNet net) : base(net)
    {
    }

    /// <inheritdoc />
    [UgoProperty]
    [Property(Text = CadToolwareLocalizationDictionary.Name, Category = CadToolwareLocalizationDictionary.Text, Visible = true)]
    [PropertyOrder(110)]
    public virtual string Name
    {
        get => _name;
        set
        {
            _name = value;
            // The notification fires on every assignment, even when the value is unchanged.
            NotifyPropertyChanged(nameof(Name));
        }
    }

    public override bool IsRectOnPlan => false;

    private string _name;

    #region IBimAreaContour

    /// <inheritdoc />
    public virtual double Height { get; set; }

    #endregion

    #region ICctvTransparentContour

    /// <inheritdoc />
    public virtual bool IsCctvTransparent { get; set; }

    #endregion

    #region ISoundTransparentContour

    /// <inheritdoc />
    public virtual bool IsSoundTransparent { get; set; }

    #endregion

    /// <inheritdoc />
    public virtual bool IsLightTransparent { get; set; }

    /// <summary>
    /// BimBuildingAreaContour hides this with its own Version constant.
    /// </summary>
    public const int Version = 6;
}
