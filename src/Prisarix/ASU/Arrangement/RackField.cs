using System;

namespace Prisarix.ASU.Arrangement;

/// <summary>
/// Возможные места установки плашек в шкафу: число стандартных юнитов
/// '44,45 мм' и направление нумерации.
/// </summary>
public readonly record struct RackField(int Units, UnitOrder Order)
{
    /// <summary>Высота поля в миллиметрах.</summary>
    public double Height => Units * RackUnits.Step;

    /// <summary>Высота низа юнитов <paramref name="span"/> над основанием поля.</summary>
    public double BottomOf(UnitSpan span) => BottomRowOf(span) * RackUnits.Step;

    /// <summary>Высота, при которой юниты заняты, если низ занятия на <paramref name="bottom"/>.</summary>
    public UnitSpan At(double bottom, int size) => SpanFrom((int)Math.Round(bottom / RackUnits.Step), size, Order);

    /// <summary>Те же юниты, что <paramref name="span"/>, сдвинутые вверх на <paramref name="up"/>.</summary>
    public UnitSpan Moved(UnitSpan span, int up) => SpanFrom(BottomRowOf(span) + up, span.Size, Order);

    /// <summary>Те же юниты, пронумерованные в обратную сторону.</summary>
    public UnitSpan Flipped(UnitSpan span) => SpanFrom(BottomRowOf(span), span.Size, Order.Reversed);

    /// <summary>Полностью ли юниты занятия стоят в поле.</summary>
    public bool Holds(UnitSpan span) => span.First >= 1 && span.First <= Units - span.Size + 1;

    /// <summary>Сколько юнитов занятия вышло за пределы поля.</summary>
    internal int UnitsOutside(UnitSpan span) =>
        Math.Max(0, 1 - span.First) + Math.Max(0, span.Last - Units);

    /// <summary>Номер юнита в <paramref name="fromBottom"/>-м ряду снизу.</summary>
    public int Number(int fromBottom) => Order.NumberOf(fromBottom, Units);

    /// <summary>
    /// Numbers run either way, so the lower of the two ends gives the bottom row; with 42 units in
    /// reverse order, span 40..41 sits in rows 1..2 from the bottom.
    /// </summary>
    private int BottomRowOf(UnitSpan span) => Math.Min(Order.IndexOf(span.First, Units), Order.IndexOf(span.Last, Units));

    /// <summary>
    /// A span is stored by its smallest number, which is the top end when numbering runs downward,
    /// so the smaller of the two end numbers is taken.
    /// </summary>
    private UnitSpan SpanFrom(int bottomRow, int size, UnitOrder order) =>
        new(Math.Min(order.NumberOf(bottomRow, Units), order.NumberOf(bottomRow + size - 1, Units)), size);
}
