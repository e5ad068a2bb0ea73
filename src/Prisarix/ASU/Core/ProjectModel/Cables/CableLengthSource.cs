namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
/// Откуда берется длина пролета и расчетная ли она. Ручная длина задается в метрах, длина пути — в миллиметрах.
/// </summary>
public static class CableLengthSource
{
    private const double MillimetresInMetre = 1000d;

    /// <summary>
    /// Длина пролета в миллиметрах или null, когда ничего из длин не задано.
    /// </summary>
    public static double? Millimetres(CableSpan span, SpanRoute? route)
    {
        Guard.ThrowIf.Argument.IsNull(span);

        return Known(span, route) ?? route?.EstimatedMm;
    }

    /// <summary>
    /// Длина взята из оценки маршрута, а не задана вручную и не получена прокладкой.
    /// </summary>
    public static bool IsEstimate(CableSpan span, SpanRoute? route)
    {
        Guard.ThrowIf.Argument.IsNull(span);

        return Known(span, route) == null && route?.EstimatedMm != null;
    }

    /// <summary>
    /// Priority: a fixed manual length beats routing, a routed path beats a manual value that is
    /// set but not fixed, and the estimate is left to the callers.
    /// </summary>
    private static double? Known(CableSpan span, SpanRoute? route)
    {
        var manual = span.Manual;
        if (manual.IsFixed)
        {
            // Manual metres become millimetres, for example 2.5 m gives 2500 mm.
            return manual.Metres * MillimetresInMetre;
        }

        if (route is { State: SpanRouteState.Routed })
        {
            return route.LengthMm;
        }

        return manual.IsSet ? manual.Metres * MillimetresInMetre : null;
    }
}
