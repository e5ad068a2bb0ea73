using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс отображения вида сети.
    /// </summary>
    public interface ICaeNetViewService
    {
        /// <summary>
        /// Показывает двумерный вид сети.
        /// </summary>
        void ShowNetView2D();

        /// <summary>
        /// Показывает трехмерный вид сети.
        /// </summary>
        void ShowNetView3D();

        /// <summary>
        /// Показывает двумерный вид сети для заданных объектов.
        /// </summary>
        /// <param name="ids">Идентификаторы объектов.</param>
        void ShowNetView2D(List<GlobalId> ids);

        /// <summary>
        /// Показывает трехмерный вид сети для заданных объектов.
        /// </summary>
        /// <param name="ids">Идентификаторы объектов.</param>
        void ShowNetView3D(List<GlobalId> ids);
    }
}
