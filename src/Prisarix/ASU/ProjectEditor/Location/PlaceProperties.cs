using System;
using System.Collections.Immutable;
using Prisarix.Kit.Reflection;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Db.Localization;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using static Prisarix.ASU.ProjectEditor.Localization.AsuProjectEditorLocalizationDictionary;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Свойства размещённого объекта на плане: позиция, уровень, помещение, координаты, высота
/// установки, угол поворота и УГО.
/// </summary>
public sealed class PlaceProperties
{
    /// <summary>
    /// Число знаков после запятой для координат.
    /// </summary>
    private const int MillimetreDigits = 1;

    /// <summary>
    /// Угол не бьётся в точности двоичного <c>double</c>, поэтому показывать его как пришёл — значит показывать шум вычислений.
    /// </summary>
    private const int DegreeDigits = 2;

    private readonly SpatialPlaces _places;
    private readonly SpatialRooms _rooms;
    private readonly IAsuPlaceable _placeable;
    private readonly DbSpatialPlace _place;
    private readonly ISignChoice _signs;

    public PlaceProperties(SpatialModel spatial, IAsuPlaceable placeable, DbSpatialPlace place, ISignChoice signs)
    {
        Guard.ThrowIf.Argument.IsNull(spatial);
        Guard.ThrowIf.Argument.IsNull(placeable);
        Guard.ThrowIf.Argument.IsNull(place);
        Guard.ThrowIf.Argument.IsNull(signs);

        _places = spatial.Places;
        _rooms = spatial.Rooms;
        _placeable = placeable;
        _place = place;
        _signs = signs;
    }

    /// <summary>
    /// Позиционный номер — позиция проекта, то есть функция состава, а не знак, вбитый руками.
    /// </summary>
    [PropertyOrder(0)]
    [Property(Text = PlatformLocalizationDictionary.Позиция, ReadOnly = true)]
    public string Position => _placeable.Label;

    /// <summary>
    /// Уровень, на котором поставлено оборудование.
    /// </summary>
    [PropertyOrder(1)]
    [Property(Text = SpatialDbLocalizationDictionary.Уровень, ReadOnly = true)]
    public string Level => _place.Level is { } level ? LevelText.Of(level) : string.Empty;

    /// <summary>
    /// Помещение, в которое уровень встроен, — следствие геометрии, а не сохранённая связь.
    /// </summary>
    [PropertyOrder(2)]
    [Property(Text = Помещение, ReadOnly = true)]
    public string Room => _rooms.Locate().RoomOf(_place) is { } room ? RoomText.Of(room) : string.Empty;

    /// <summary>
    /// Координата X на плане, округлённая до <see cref="MillimetreDigits"/> знаков.
    /// </summary>
    [PropertyOrder(3)]
    [Property(Text = SpatialDbLocalizationDictionary.X_координата)]
    public double X
    {
        // Reads are rounded to one decimal, e.g. 1234.56 shows as 1234.6; the setter compares
        // against this rounded value so re-entering the shown number does not move the object.
        get => Math.Round(_place.X, MillimetreDigits);
        set
        {
            // Only X changes; Y and rotation are taken raw from the place, not rounded, so an edit
            // does not disturb them.
            if (value != X) Move(new PlanPose(value, _place.Y, _place.Rotation));
        }
    }

    /// <summary>
    /// Координата Y на плане, округлённая до <see cref="MillimetreDigits"/> знаков.
    /// </summary>
    [PropertyOrder(4)]
    [Property(Text = SpatialDbLocalizationDictionary.Y_координата)]
    public double Y
    {
        get => Math.Round(_place.Y, MillimetreDigits);
        set
        {
            // Mirrors X: only Y is replaced and the unrounded X and rotation are kept.
            if (value != Y) Move(new PlanPose(_place.X, value, _place.Rotation));
        }
    }

    /// <summary>
    /// Высота, на которую поставлен прибор.
    /// </summary>
    [PropertyOrder(5)]
    [Property(Text = SpatialDbLocalizationDictionary.Высота_установки)]
    public double InstallationHeight
    {
        // Height is shown unrounded and set without an equality check, so every assignment goes to
        // the places store.
        get => _place.Height;
        set => _places.SetHeight(_placeable.Key, value);
    }

    /// <summary>
    /// Угол поворота на плане, округлённый и приведённый <see cref="PlanPose.Normalize"/>.
    /// </summary>
    [PropertyOrder(6)]
    [Property(Text = SpatialDbLocalizationDictionary.Угол_поворота)]
    public double Rotation
    {
        // Rounding to two digits happens before normalizing, so e.g. 359.999 rounds to 360.0 and
        // then normalizes.
        get => PlanPose.Normalize(Math.Round(_place.Rotation, DegreeDigits));
        set
        {
            // Compared with the rounded, normalized value, so entering an equivalent angle that
            // normalizes to the same shown value causes no move.
            if (value != Rotation) Move(new PlanPose(_place.X, _place.Y, value));
        }
    }

    /// <summary>
    /// УГО — значение справочника по строковому идентификатору значка, и выбрать его можно только по справочнику.
    /// </summary>
    /// <remarks>
    /// Свойство показывается только у объектов, для которых задан тип знака.
    /// </remarks>
    [PropertyOrder(7)]
    [Property(Text = SpatialDbLocalizationDictionary.Знак,
        EditorType = typeof(PlaceSignEditor), TypeConverter = typeof(PlaceSignConverter))]
    [DynamicPropertyFilter(typeof(SignShown))]
    public string Sign
    {
        get => _place.Sign;
        set
        {
            // The sign identifier may be empty but not null; an empty value is shown as "none" by
            // the converter.
            Guard.ThrowIf.Argument.IsNull(value);
            _places.SetSign(_placeable.Key, value);
        }
    }

    /// <summary>
    /// Выбирает условное графическое обозначение, которое увидят на плане и разрезе.
    /// </summary>
    public void ChooseSign() => _signs.ChooseSign(ImmutableArray.Create(_placeable.Key));

    /// <summary>
    /// All pose edits go through one call keyed by the placeable, so X, Y and rotation are stored
    /// together as a single pose.
    /// </summary>
    private void Move(PlanPose pose) => _places.Move(_placeable.Key, pose);

    /// <summary>
    /// Показывает УГО только у объектов, для которых задан тип знака.
    /// </summary>
    public sealed class SignShown : IFilterPropertyProvider
    {
        private readonly PlaceProperties _properties;

        public SignShown(PlaceProperties properties)
        {
            Guard.ThrowIf.Argument.IsNull(properties);
            _properties = properties;
        }

        /// <summary>
        /// Reads the placeable's sign type directly, not the tree row's, so visibility does not
        /// depend on the row it came from.
        /// </summary>
        public bool Visible => _properties._placeable.SignType is not null;
    }
}
