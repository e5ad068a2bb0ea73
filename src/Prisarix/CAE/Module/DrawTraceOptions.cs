/*
 * Holds route drawing options as a lazily created shared instance; ResetOptions drops it so the
 * next Instance access starts from defaults. Three routing modes are mutually exclusive: routing
 * along walls, fixed-length segments, and starting from an entered first point. Turning one on
 * clears the other two, and any actual change of a mode raises JiggerTypeChanged. The attributes
 * supply display order, text and category for the properties.
 */
using System;
using System.ComponentModel;
using Prisarix.CAE.Localization;
using static Prisarix.CAE.Module.PropertyVisible.PropertyVisible;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.CAE.Module.PropertyVisible;

namespace Prisarix.CAE.Module;

public sealed class DrawTraceOptions : IRoutingAlongWallsProvider
{
    /// <summary>
    /// After ResetOptions, handlers attached to the old instance stay there and get no events from
    /// the new one.
    /// </summary>
    public static DrawTraceOptions Instance => _instance ?? (_instance = new DrawTraceOptions());
    private static DrawTraceOptions _instance;

    private bool _wallRouting;
    private double _offset;
    private bool _fixedSegmentRouting;

    /// <summary>
    /// Вызывается при изменении жигга.
    /// </summary>
    public event EventHandler JiggerTypeChanged;

    private void InvokeJiggerTypeChanged()
    {
        JiggerTypeChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Прокладывать поворот по стенам.
    /// </summary>
    [PropertyOrder(1000)]
    [Property(
        Name = "WallRouting",
        Text = CaeProjectLocalizationDictionary.ПрокладыватьПоСтенам,
        Category = PlatformLocalizationDictionary.Жигг)]
    public bool RoutingAlongWalls
    {
        get => _wallRouting;
        set
        {
            // Assigning the current value returns early, so repeated assignments raise no event.
            if (_wallRouting == value)
            {
                return;
            }

            _wallRouting = value;
            // Turning this mode on clears the other two fields directly, so a single event covers
            // all three changes. Turning it off leaves the others as they were and still raises
            // the event.
            if (_wallRouting)
            {
                _fixedSegmentRouting = false;
                _drawFromEnterFirstPoint = false;
            }

            InvokeJiggerTypeChanged();
        }
    }

    /// <summary>
    /// Отступ жигга от стен.
    /// </summary>
    [PropertyOrder(1001)]
    [Property(Text = CaeProjectLocalizationDictionary.ОтступОтСтеныНаПлане_Мм, Category = PlatformLocalizationDictionary.Жигг)]
    [DynamicPropertyFilter(typeof(IsRoutingAlongWalls))]
    public double Offset
    {
        get => _offset;
        set
        {
            // Negative values are ignored and the previous offset is kept; zero is accepted.
            if (value < 0)
            {
                return;
            }

            _offset = value;
        }
    }

    [PropertyOrder(1002)]
    [Property(Text = CaeProjectLocalizationDictionary.УстанавливатьФитинг,
        Category = PlatformLocalizationDictionary.Жигг)]
    public bool IsSetFitting { get; set; }

    /// <summary>
    /// True when any one of the three modes is on; because each setter clears the other two, at
    /// most one of them can be true.
    /// </summary>
    public bool IsSpecialJiggerMode =>
        RoutingAlongWalls
        || FixedSegmentRouting
        || DrawFromEnterFirstPoint;

    /// <summary>
    /// Признак прокладывания трассы сегментами фиксированной длины
    /// </summary>
    public bool FixedSegmentRouting
    {
        get => _fixedSegmentRouting;
        set
        {
            if (_fixedSegmentRouting == value)
            {
                return;
            }

            _fixedSegmentRouting = value;
            if (_fixedSegmentRouting)
            {
                _wallRouting = false;
                _drawFromEnterFirstPoint = false;
            }

            InvokeJiggerTypeChanged();
        }
    }

    /// <summary>
    /// Длина сегмента жигга
    /// </summary>
    public double FixedSegmentSize { get; set; }

    /// <summary>
    /// Прокладывать трассу начиная от введенной вручную точки.
    /// </summary>
    private bool _drawFromEnterFirstPoint;

    public bool DrawFromEnterFirstPoint
    {
        get => _drawFromEnterFirstPoint;
        set
        {
            if (_drawFromEnterFirstPoint == value)
            {
                return;
            }

            // Follows the same rule as the other two mode setters: no event on an unchanged value,
            // and the other modes are cleared when this one is switched on.
            _drawFromEnterFirstPoint = value;
            if (_drawFromEnterFirstPoint)
            {
                _wallRouting = false;
                _fixedSegmentRouting = false;
            }

            InvokeJiggerTypeChanged();
        }
    }

    public static void ResetOptions()
    {
        _instance = null;
    }
}
