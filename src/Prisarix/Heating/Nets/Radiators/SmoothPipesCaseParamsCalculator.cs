/*
 * Computes surface area, volume and the two total pipe lengths of a SmoothPipesCase. It uses the
 * pipe count, lengths and spacing, plus outer diameters looked up in PipeProjectDatabase. Area and
 * Volume both halve the looked-up diameters to get radii and apply π only in a final factor. Both
 * reuse SecondPipeFullLengthInM and scale its metres back up by 1000 to work in millimetres. The
 * SmoothPipesCase overloads only unpack properties into the numeric overloads, which return 0 for
 * invalid input.
 */
using System;
using Prisarix.Extensions;
using Prisarix.PipingDB;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Radiators;

/// <summary>
/// Графоаналитический расчетчик <see cref="SmoothPipesCase"/>
/// </summary>
[Component]
public class SmoothPipesCaseParamsCalculator : ISmoothPipesCaseParamsCalculator
{
    /// <summary>
    /// Sums 2·r·L for the primary pipes and for the full discharge length, then multiplies by
    /// π·1e-6 to turn mm² into m². For example, 2 pipes with a 20 mm out diameter (r = 10) and
    /// length 1000 give 2·2·10·1000 = 40000 mm², so the primary part alone is about 0.1257 m².
    /// </summary>
    public double Area(SmoothPipesCase smoothPipesCase)
    {
        //наружный радиус трубы магистрали
        var primaryPipeOutDiameterInMm =
            PipeProjectDatabase.DbPipe.GetOutDiameter(smoothPipesCase.PrimaryPipeId) / 2.0;
        //наружный радиус трубы разгонки
        var dischargePipeOutDiameterInMm =
            PipeProjectDatabase.DbPipe.GetOutDiameter(smoothPipesCase.DischargePipeId) / 2.0;
        //боковая поверхность только труб магистрали, так как торцевые Места соедениний с участков разгонки
        var primaryFanArea = 2 * smoothPipesCase.PipesCount *
                             primaryPipeOutDiameterInMm * smoothPipesCase.PrimaryPipeLength;
        //боковая поверхность труб разгонки
        var dischargeFanArea =
            2.0 * SecondPipeFullLengthInM(smoothPipesCase) * 1000 * dischargePipeOutDiameterInMm;

        // Суммируетя боковые поверхности магистрали и разгонки и переводятся в квадратные метры
        return (primaryFanArea + dischargeFanArea) * (Math.PI * 1e-3 * 1e-3);
    }

    public double Volume(SmoothPipesCase smoothPipesCase)
    {
        //наружный радиус трубы магистрали
        var primaryPipeOutDiameterInMm =
            PipeProjectDatabase.DbPipe.GetOutDiameter(smoothPipesCase.PrimaryPipeId) / 2.0;
        //наружный радиус трубы разгонки
        var dischargePipeOutDiameterInMm =
            PipeProjectDatabase.DbPipe.GetOutDiameter(smoothPipesCase.DischargePipeId) / 2.0;
        // Converts the metre result back to millimetres so that it matches the radii and primary
        // length.
        var smoothFanFullLengthInM = SecondPipeFullLengthInM(smoothPipesCase) * 1000;

        // r²·L per pipe; π is applied in the return.
        var primaryVolumeFan = smoothPipesCase.PipesCount * primaryPipeOutDiameterInMm *
                               primaryPipeOutDiameterInMm * smoothPipesCase.PrimaryPipeLength;
        var dischargeVolumeFan = smoothFanFullLengthInM * dischargePipeOutDiameterInMm *
                                 dischargePipeOutDiameterInMm;
        // Multiplies by π and 1e-6, which turns mm³ into cubic decimetres.
        return (primaryVolumeFan + dischargeVolumeFan) * (Math.PI * 1e-6);
    }

    /// <summary>
    /// Полная длина магистрали в метрах
    /// </summary>
    public double PrimaryPipeFullLengthInM(SmoothPipesCase smoothPipesCase)
    {
        // Delegates to the numeric overload below, so the same guard against non-positive input
        // applies.
        return PrimaryPipeFullLengthInM(
            smoothPipesCase.PipesCount,
            smoothPipesCase.PrimaryPipeLength);
    }

    /// <summary>
    /// Полная длина разгонки Радиатора в метрах
    /// </summary>
    public double SecondPipeFullLengthInM(SmoothPipesCase smoothPipesCase)
        => SecondPipeFullLengthInM(
            smoothPipesCase.PipesCount,
            smoothPipesCase.DischargePipeLength,
            smoothPipesCase.PrimaryPipeLength,
            smoothPipesCase.DistanceBetweenPipes);

    public double PrimaryPipeFullLengthInM(int pipesCount, double primaryPipeLengthInMm)
    {
        // Returns 0 when the count is zero or negative, or when NegativeOrZero reports true for
        // the length.
        if (pipesCount <= 0 || primaryPipeLengthInMm.NegativeOrZero())
            return 0;

        // For example, 4 pipes of 1500 mm give 4·1500/1000 = 6 m.
        return pipesCount * primaryPipeLengthInMm / 1000.0;
    }

    public double SecondPipeFullLengthInM(
        int pipesCount,
        double dischargePipeLengthInMm,
        double primaryPipeLengthInMm,
        double distance)
    {
        // Unlike the primary length, zero lengths or distance pass the guard; only negatives and a
        // non-positive count return 0.
        if (pipesCount <= 0 ||
            primaryPipeLengthInMm < 0 ||
            dischargePipeLengthInMm < 0 ||
            distance < 0)
            return 0;

        // An odd count is rounded up to even for the discharge pieces, and one extra primary
        // length is added, while spacing counts only the even part. For example, N=3, discharge
        // 100, primary 1000 and distance 200 give (2·4·100 + 1·1000 + 2·200)/1000 = 2.2 m. With
        // N=4 the same values give (800 + 0 + 800)/1000 = 1.6 m.
        return (
            2d * (pipesCount + pipesCount % 2) * dischargePipeLengthInMm +
            (pipesCount % 2) * primaryPipeLengthInMm +
            (pipesCount - pipesCount % 2) * distance) / 1000.0;
    }
}
