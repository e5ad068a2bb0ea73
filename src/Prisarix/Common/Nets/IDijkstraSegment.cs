namespace Prisarix.Common.Nets
{
    /// <summary>
    /// Сегмент сети между двумя стыками; его узлы (Nodes) - это стыки на его концах.
    /// </summary>
    public interface IDijkstraSegment : INode
    {
        /// <summary>
        /// Длина сегмента: стоимость прохода по нему, если фильтр не задаёт другую.
        /// </summary>
        double Length { get; }

        /// <summary>
        /// Путь может проходить по сегменту в расчёте для группы (фильтра) group.
        /// </summary>
        bool IsWayByGroup(object group);
    }
}
