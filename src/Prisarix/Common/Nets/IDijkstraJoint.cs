namespace Prisarix.Common.Nets
{
    /// <summary>
    /// Узел сети, через который проходят кратчайшие пути: стык, к которому примыкают сегменты.
    /// </summary>
    public interface IDijkstraJoint : INode
    {
        /// <summary>
        /// Номер стыка в последнем расчёте: его позиция в списке стыков и строка матрицы путей.
        /// </summary>
        int DijkstraId { get; set; }
    }
}
