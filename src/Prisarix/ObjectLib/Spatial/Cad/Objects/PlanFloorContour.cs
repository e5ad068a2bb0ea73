/*
 * Reports the building and floor data of a plan sheet to the building model by looking up that
 * sheet's floor through IPlanFloors on every property read. When no floor is found for the sheet,
 * a fixed placeholder floor is used, so the getters always have a value to read. Every setter is
 * empty, so any value written through the interfaces is dropped and the floor source remains the
 * only authority. Instances sort by building index, then by floor number, and every point counts
 * as inside the contour.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Graphic;
using Prisarix.ObjectLib.Spatial.Cad.Floors;
using System.Diagnostics.CodeAnalysis;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Acad.Cad;
using Prisarix.ObjectLib.Spatial.Cad.Localization;
using Images = Prisarix.CAE.Images;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// Контур этажа плана. Свойства этажа берутся из IPlanFloors по листу плана.
/// </summary>
[UgoType(7006, Version = Version, 
    Text = SpatialCadLocalizationDictionary.ЭтажПлана, 
    IsVisibleInUgoEditor = false)]
public sealed class PlanFloorContour : AcadContour, IBuildingModelFloorContour, IScsFloorContour, IEvosBinding
{
    /// <summary>
    /// Called on each read of Floor, so every property reflects the floor source as it is at that
    /// moment.
    /// </summary>
    private readonly Func<IPlanFloors> _floors;

    /// <summary>
    /// Fallback returned by Floor when the sheet has no floor, so no getter ever has to handle
    /// null.
    /// </summary>
    private static readonly PlanFloor NotAPlan = new(PlanFloor.NoBuilding, 0, string.Empty, 0, 0, 0);

    /// <summary>
    /// Версия объекта для сериализации.
    /// </summary>
    public const int Version = 4;

    /// <summary>
    /// Single shared array that TreeImages returns for every instance.
    /// </summary>
    private static readonly ImmutableArray<Enum> FloorImages = ImmutableArray.Create<Enum>(Images.Floor);

    /// <summary>
    /// Создаёт контур плана в сети, получая доступ к этажам через платформу.
    /// </summary>
    /// <param name="net">Сеть, в которой создаётся контур.</param>
    public PlanFloorContour(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IPlanFloors>)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
    }

    /// <summary>
    /// Создаёт контур плана с явным доступом к этажам.
    /// </summary>
    /// <param name="net">Сеть, в которой создаётся контур.</param>
    /// <param name="floors">Доступ к этажам планов.</param>
    public PlanFloorContour(IAcadNet net, Func<IPlanFloors> floors) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(floors, nameof(floors));
        _floors = floors;
    }

    /// <summary>
    /// Возвращает признак основного контура, которым считается сам план.
    /// </summary>
    public override bool MainContour => true;

    /// <summary>
    /// The floor is looked up by the sheet's paperId, and a null result becomes NotAPlan. Each
    /// access repeats the lookup, so a getter that reads Floor twice queries the source twice.
    /// </summary>
    private PlanFloor Floor => _floors().Of(AcId.paperId) ?? NotAPlan;

    /// <summary>
    /// Сравнивает контуры по корпусу и номеру этажа: корпус первым ключом,
    /// этаж вторым, не-контур уходит в конец.
    /// </summary>
    /// <param name="obj">Объект для сравнения.</param>
    /// <returns>Отрицательное число, ноль или положительное число.</returns>
    public override int CompareTo(object? obj)
    {
        // Any argument that is not a PlanFloorContour, null included, makes this method return 1
        // without comparing floors.
        if (obj is not PlanFloorContour other) return 1;
        var a = Floor;
        var b = other.Floor;
        // The building index decides first. For example, building 1 floor 5 against building 2
        // floor 1 gives a negative result, while two floors in the same building fall through to
        // their numbers.
        var building = a.Building.Index.CompareTo(b.Building.Index);
        return building != 0 ? building : a.Number.CompareTo(b.Number);
    }

    /// <summary>
    /// The getter reads the looked-up floor, and the empty setter discards writes; the other
    /// interface properties below follow the same pattern.
    /// </summary>
    int IBuildingModelFloorContour.RoomFloor
    {
        get => Floor.Number;
        set { }
    }

    double IBuildingModelFloorContour.FloorHeight
    {
        get => Floor.StoreyHeight;
        set { }
    }

    /// <summary>
    /// This reads Height, whereas FloorHeight reads StoreyHeight, so the two interfaces expose
    /// different fields of the floor.
    /// </summary>
    double IScsFloorContour.FloorHeightMm
    {
        get => Floor.Height;
        set { }
    }

    double IBuildingModelFloorContour.FloorAbsolutHeight
    {
        get => Floor.Elevation;
        set { }
    }

    /// <summary>
    /// Every point is accepted, so the whole sheet counts as inside this floor.
    /// </summary>
    bool IAreaContour.IsPointInside(Point3d point) => true;

    /// <summary>
    /// Derived rather than stored: a StoreyHeight of 3000 and a Height of 2700 give 300.
    /// </summary>
    double IBuildingModelFloorContour.FloorCeilingHeight => Floor.StoreyHeight - Floor.Height;

    double IBuildingModelFloorContour.RoomFloorHeight
    {
        get => Floor.Height;
        set { }
    }

    int IBuildingModelFloorContour.BuildingIndex
    {
        get => Floor.Building.Index;
        set { }
    }

    string IBuildingModelFloorContour.BuildingDescription
    {
        get => Floor.Building.Name;
        [param: AllowNull]
        set { }
    }

    string IBuildingModelFloorContour.BuildingConstructionMethod
    {
        get => string.Empty;
        [param: AllowNull]
        set { }
    }

    string IBuildingModelFloorContour.BuildingFireProtectionClass
    {
        get => string.Empty;
        [param: AllowNull]
        set { }
    }

    string IBuildingModelFloorContour.BuildingSection
    {
        get => Floor.Building.Section;
        [param: AllowNull]
        set { }
    }

    string IBuildingModelFloorContour.BuildingSectionsNumber
    {
        get => string.Empty;
        [param: AllowNull]
        set { }
    }

    string IBuildingModelFloorContour.FloorDescription
    {
        get => Floor.Title;
        [param: AllowNull]
        set { }
    }

    bool IBuildingModelFloorContour.IsAutoSetStandHeight => true;

    /// <summary>
    /// The contour serves as its own binding, whose two values are always empty strings and ignore
    /// writes.
    /// </summary>
    IEvosBinding IBuildingModelFloorContour.EvosBinding => this;

    string IBuildingModelContour.ContourName
    {
        get
        {
            var floor = Floor;
            // The localized pattern receives the floor number, the formatted elevation and the
            // title. The title gets a leading space only when it is non-empty, so an empty title
            // adds nothing.
            return string.Format(CultureInfo.CurrentCulture,
                CaeProjectLocalizationDictionary.Этаж.GetLocalizedString(),
                floor.Number,
                HeightFormatUtils.GetFormatedAbsolutHeight(floor.Elevation),
                floor.Title.Length == 0 ? string.Empty : " " + floor.Title);
        }
    }

    /// <summary>
    /// The invariant culture keeps the number text the same under every user locale.
    /// </summary>
    string IBuildingModelContour.Number => Floor.Number.ToString(CultureInfo.InvariantCulture);

    string IBuildingModelContour.Description => Floor.Title;

    IEnumerable<Enum> ITreeImageProvider.TreeImages => FloorImages;

    string IEvosBinding.EvosFloorName
    {
        get => string.Empty;
        [param: AllowNull]
        set { }
    }

    string IEvosBinding.EvosLevelId
    {
        get => string.Empty;
        [param: AllowNull]
        set { }
    }
}
