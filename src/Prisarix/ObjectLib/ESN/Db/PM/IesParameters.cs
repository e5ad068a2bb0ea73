using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Prisarix.ObjectLib.ESN.Db.PM;

/// <summary>
/// Параметры IES-файла кривой светораспределения.
/// </summary>
public sealed class IesParameters
{
    /// <summary>
    /// Количество ламп светильника (целое число).
    /// </summary>
    public int LampsNumber { get; private set; }

    /// <summary>
    /// Световой поток лампы (люмен).
    /// </summary>
    public double InitialRatedLumens { get; private set; }

    /// <summary>
    /// Коэффициент.
    /// </summary>
    public double MultiplyingFactor { get; private set; }

    /// <summary>
    /// Количество углов в кривой.
    /// </summary>
    public int VerticalAnglesNumber { get; private set; }

    /// <summary>
    /// Размерность горизонтальных углов (поворотов) кривой светораспределения.
    /// </summary>
    public int HorizontalAnglesNumber { get; private set; }

    ///<summary>
    /// Тип фотометрии (тип системы координат).
    /// </summary>
    public int PhotometryType { get; set; }

    /// <summary>
    /// Тип системы измерений.
    /// </summary>
    public UnitType UnitType { get; private set; }

    /// <summary>
    /// Ширина светильника.
    /// </summary>
    public double Width { get; private set; }

    /// <summary>
    /// Длина светильника.
    /// </summary>
    public double Length { get; private set; }

    /// <summary>
    /// Высота светильника.
    /// </summary>
    public double Height { get; private set; }

    /// <summary>
    /// Коэффициент балласта.
    /// </summary>
    public double BallastCoefficient { get; set; }

    /// <summary>
    /// Версия IESNA.
    /// </summary>
    public double Version { get; set; }

    /// <summary>
    /// Мощность.
    /// </summary>
    public double Power { get; private set; }

    /// <summary>
    /// Метод SetData принимает массив параметров и инициализирует их.
    /// </summary>
    public void SetData(string[] data)
    {
        // Expects at least 13 entries in file order: lamps, lumens, multiplier, vertical count,
        // horizontal count, photometry type, units, width, length, height, ballast factor, version
        // and power. The integer fields go through int.Parse, which throws on any token that is
        // not a plain integer.
        LampsNumber = int.Parse(data[0]);
        InitialRatedLumens = DoubleParser.Parse(data[1]);
        MultiplyingFactor = DoubleParser.Parse(data[2]);
        VerticalAnglesNumber = int.Parse(data[3]);
        HorizontalAnglesNumber = int.Parse(data[4]);
        PhotometryType = int.Parse(data[5]);
        // The cast does not check that the number is a defined UnitType member.
        UnitType = (UnitType)int.Parse(data[6]);
        Width = DoubleParser.Parse(data[7]);
        Length = DoubleParser.Parse(data[8]);
        Height = DoubleParser.Parse(data[9]);
        BallastCoefficient = DoubleParser.Parse(data[10]);
        Version = DoubleParser.Parse(data[11]);
        Power = DoubleParser.Parse(data[12]);
    }

}
