namespace Prisarix.Common.Nets
{
    /// <summary>
    /// Фильтр расчёта путей: FilterObject отбирает сегменты (см. <see cref="IDijkstraSegment.IsWayByGroup"/>),
    /// а GetSegmentCost задаёт стоимость каждого отобранного сегмента.
    /// </summary>
    public interface IDijkstraFilter
    {
        /// <summary>
        /// Группа, по которой отбираются сегменты; null - проходимы все сегменты.
        /// </summary>
        object FilterObject { get; }

        /// <summary>
        /// Стоимость прохода по сегменту; double.NaN - сегмент закрыт.
        /// </summary>
        double GetSegmentCost(IDijkstraSegment dijkstraSegment);
    }
}
