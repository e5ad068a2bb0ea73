using JetBrains.Annotations;
using System.ComponentModel;
using Prisarix.ObjectLib.SCS.Enums;
using Prisarix.ObjectLib.SCS.ScsContours;

namespace Prisarix.SCS;

/// <summary>
/// Значение для SCS
/// </summary>
[PublicAPI]
public sealed class ScsValueSettings
{
    /// <summary>
    /// Размер резерва (в %) при расчете длины кабеля по упрощенному методу
    /// </summary>
    private double _reserveForEstMethod = 20;
    /// <summary>
    /// Negative input is clamped to 0, never stored; the value is a percentage, so 20 means length
    /// times 1.2.
    /// </summary>
    public double ReserveForEstMethod
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        get => _reserveForEstMethod;
        set
        {
            if (value < 0)
            {
                _reserveForEstMethod = 0;
                return;
            }

            _reserveForEstMethod = value;
        }
    }

    /// <summary>
    /// Способ автоматической нумерации кабельных пар линий связи
    /// </summary>
    public NumWpAlgorithms NumWpAlgorithm { get; set; } = NumWpAlgorithms.ByFloors;

    /// <summary>
    /// Способ обработки концевых панелей
    /// </summary>
    public AttachToPanelType AttachMethod { get; set; }

    /// <summary>
    /// Разбиение на панели по этажам
    /// </summary>
    public bool DistributeByLevel { get; set; }

    /// <summary>
    /// Размер запаса (в процентах), который добавляется к кабелю, после расчетов длины кабеля
    /// </summary>
    private double _lengthSafeCoef = 10;
    /// <summary>
    /// Negative input becomes 0. The setter also pushes a static multiplier to both port types,
    /// e.g. 10 gives 1 + 10/100 = 1.1.
    /// </summary>
    public double LengthSafeCoef
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        get => _lengthSafeCoef;

        set
        {
            if (value < 0)
            {
                _lengthSafeCoef = 0;
            }
            else
            {
                _lengthSafeCoef = value;
            }

            // These statics are shared by every port, so the last settings object assigned wins
            // for the whole process.
            ScsPort.SafeCabelLengthCoef = 1 + (_lengthSafeCoef / 100);
            ScsGroupPort.SafeCabelLengthCoef = 1 + (_lengthSafeCoef / 100);
        }
    }

    /// <summary>
    /// Порядок нахождения портов в панели
    /// </summary>
    public ScsGroupPanelOrder PanelOrder { get; set; } = ScsGroupPanelOrder.Bottom2Up;

    /// <summary>
    /// Учитывать/игнорировать патчкорды при сборке массивов кабелей
    /// </summary>
    public bool DoPatchCordAutoCollecting { get; set; } = true;

    /// <summary>
    /// Запас для кабельных пар идущих к оборудованию, в метрах
    /// длина + запас вычисляется после определения кабеля
    /// </summary>
    private double _addLengthPtoP = 10;
    /// <summary>
    /// Metres are converted to millimetres for the group port static, e.g. 10 gives 10000.
    /// </summary>
    public double AddLengthPtoP
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        get => _addLengthPtoP;

        set
        {
            if (value < 0)
            {
                _addLengthPtoP = 0;
            }
            else
            {
                _addLengthPtoP = value;
            }

            ScsGroupPort.AddCabelLength = AddLengthPtoP * 1000;
        }
    }

    /// <summary>
    /// Запас для кабельных пар идущих к панелям (хабы, патч-панели)
    /// длина + запас вычисляется после определения кабеля
    /// </summary>
    private double _addLengthPan = 4;
    /// <summary>
    /// Panel and outlet reserves are summed into one port static in millimetres, e.g. 4 + 1 = 5 m
    /// gives 5000.
    /// </summary>
    public double AddLengthPan
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        get => _addLengthPan;

        set
        {
            if (value < 0)
            {
                _addLengthPan = 0;
            }
            else
            {
                _addLengthPan = value;
            }

            // This sum reads AddLengthPort, so it must stay in step with that setter's formula.
            ScsPort.AddCabelLength = (AddLengthPan + AddLengthPort) * 1000;
        }
    }

    /// <summary>
    /// Запас для кабельных пар идущих к розеткам
    /// длина + запас вычисляется после определения кабеля
    /// </summary>
    private double _addLengthPort = 1;
    /// <summary>
    /// Shares the combined ScsPort.AddCabelLength formula with AddLengthPan; changing one setter
    /// alone breaks the sum.
    /// </summary>
    public double AddLengthPort
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        get => _addLengthPort;

        set
        {
            if (value < 0)
            {
                _addLengthPort = 0;
            }
            else
            {
                _addLengthPort = value;
            }

            ScsPort.AddCabelLength = (AddLengthPan + AddLengthPort) * 1000;
        }
    }

    /// <summary>
    /// Максимальная длина кабеля по меди
    /// </summary>
    private double _maxCuprumLength = 90;
    /// <summary>
    /// Negative input is ignored and the previous value kept, unlike the reserve setters, which
    /// clamp to 0.
    /// </summary>
    public double MaxCuprumLength
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        get => _maxCuprumLength;

        set
        {
            if (value < 0)
            {
                return;
            }

            _maxCuprumLength = value;
        }
    }

    /// <summary>
    /// Минимальное расстояние при трассировании
    /// </summary>
    private double _minHorizontalLength = 15;
    /// <summary>
    /// Negative input is ignored; the old value stays.
    /// </summary>
    public double MinHorizontalLength
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        get => _minHorizontalLength;

        set
        {
            if (value < 0)
            {
                return;
            }

            _minHorizontalLength = value;
        }
    }

    /// <summary>
    /// Модуль коммутации - используется для формировании линий портов и их вывода на линии групп портов
    /// </summary>
    public ScsSwitchUtpPanel Panel { get; set; } = null!;

    /// <summary>
    /// Нужна ли телефонная перекрестка
    /// </summary>
    public bool HasPhoneCross { get; set; }

    /// <summary>
    /// Модуль коммутации - телефонной перекрестки
    /// </summary>
    public ScsSwitchUtpPanel PhonePanel { get; set; } = null!;

    /// <summary>
    /// Порядок нахождения портов в панели телефонной перекрестки
    /// </summary>
    public ScsGroupPanelOrder PhoneOrder { get; set; }

    /// <summary>
    /// Нужен ли модуль перекрестки IP телефонии
    /// </summary>
    public bool HasCommutation { get; set; }

    /// <summary>
    /// Модуль коммутации - IP телефонии
    /// </summary>
    public ScsCommutatorPanel CommutationPanel { get; set; } = null!;

    /// <summary>
    /// Порядок нахождения портов в панели IP телефонии
    /// </summary>
    public ScsGroupPanelOrder СommutationOrder { get; set; }

    /// <summary>
    /// Нужен ли модуль перекрестки второго канала трансляции
    /// </summary>
    public bool HasSecondView { get; set; }

    /// <summary>
    /// Модуль коммутации - второго канала трансляции
    /// </summary>
    public ScsSwitchUtpPanel SecondViewPanel { get; set; } = null!;

    /// <summary>
    /// Порядок нахождения портов в панели второго канала
    /// </summary>
    public ScsGroupPanelOrder SecondViewOrder { get; set; }

    /// <summary>
    /// Кв. метров на 1 точку доступа.
    /// </summary>
    private double _squarePerWp = 4.5;
    /// <summary>
    /// Values below 1 are ignored, and accepted values are mirrored to a static room extension
    /// setting.
    /// </summary>
    public double SquarePerWp
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        get => _squarePerWp;
        set
        {
            if (value < 1)
            {
                return;
            }

            _squarePerWp = value;
            ScsRoomExtension.SquarePerWpStatic = value;
        }
    }

    private double _wpNoteShift = 5;
    /// <summary>
    /// Negative input is ignored.
    /// </summary>
    public double WpNoteShift
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        get => _wpNoteShift;
        set
        {
            if (value < 0)
            {
                return;
            }

            _wpNoteShift = value;
        }
    }
}
