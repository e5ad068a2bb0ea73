namespace Prisarix.Common.Nets
{
    /// <summary>
    /// Ячейка матрицы путей: один мост между двумя стыками или группа параллельных мостов.
    /// </summary>
    public interface IDijkstraTraceBridge
    {
        /// <summary>
        /// Самый дешёвый мост, который пропускает фильтр filter, и его стоимость cost
        /// (double.NaN, если сегмент закрыт); null, если такого моста нет.
        /// </summary>
        DijkstraTraceBridge GetBridgeMinCost(object filter, out double cost);
    }
}
