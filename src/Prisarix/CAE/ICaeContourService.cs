using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс управляет контурами, которые передаются.
    /// </summary>
    public interface ICaeContourService
    {
        /// <summary>
        /// Устанавливает маркер прозрачности для новых добавляемых вершин полилинии.
        /// Маркер устанавливается ненулевым и получается текущий обход, после чего вершина добавляется в полилинию через CawContour.AddVertex. После этого расставляется маркер конусов и прозрачности согласно текущему обходу.
        /// </summary>
        /// <param name="cntId">Ид полилинии.</param>
        void AddVertexToContour(GlobalId cntId);

        /// <summary>
        /// Получает обход для вершины, которая удаляется из полилинии.
        /// Установка конус-маркеров выполняется после удаления вершины из полилинии.
        /// </summary>
        /// <param name="cntId">Ид полилинии, из которой нужно удалить вершину.</param>
        void RemVertexFromContour(GlobalId cntId);

        /// <summary>
        /// Устанавливает маркер прозрачности для новых добавляемых вершин полилинии.
        /// Маркер устанавливается ненулевым и получается текущий обход, после чего вершина добавляется в полилинию через CawContour.AddVertex. После этого расставляется маркер конусов и прозрачности согласно текущему обходу.
        /// </summary>
        /// <param name="acadContour">Полилиния.</param>
        void AddVertexToContour(IAcadContour acadContour);

        /// <summary>
        /// Получает обход для вершины, которая удаляется из полилинии.
        /// Установка конус-маркеров выполняется после удаления вершины из полилинии.
        /// </summary>
        /// <param name="acadContour">Полилиния, из которой нужно удалить вершину.</param>
        void RemVertexFromContour(IAcadContour acadContour);
    }
}
