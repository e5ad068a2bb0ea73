namespace Prisarix.Common.Nets
{
    /// <summary>
    /// Ребро сети между двумя узлами.
    /// </summary>
    public interface IEdge
    {
        /// <summary>
        /// Узел, из которого выходит ребро.
        /// </summary>
        INode Source { get; set; }

        /// <summary>
        /// Узел, в который входит ребро.
        /// </summary>
        INode Target { get; set; }

        /// <summary>
        /// Соединитель, через который проходит ребро; null, если его нет.
        /// </summary>
        INode Connector { get; set; }

        /// <summary>
        /// Длина ребра.
        /// </summary>
        double Length { get; set; }

        /// <summary>
        /// Ребро замыкает цикл: его конечный узел уже был пройден.
        /// </summary>
        bool IsCyclic { get; set; }
    }
}
