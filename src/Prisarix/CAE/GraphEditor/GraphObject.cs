using System.Windows.Media;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.GraphEditor
{
    /// <summary>
    /// Base for anything drawn on the chart. Each object reaches the shared container for settings.
    /// </summary>
    public abstract class GraphObject
    {
        /// <summary>
        /// Контейнер с объектами
        /// </summary>
        protected readonly GraphContainer GraphContainer;
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="graphContainer">Контейнер с объектами</param>
        protected GraphObject(GraphContainer graphContainer)
        {
            GraphContainer = graphContainer;
        }

        /// <summary>
        /// Метод, который обязан реализовать каждый новый объект на графике
        /// </summary>
        /// <param name="dc">Контекст рисования</param>
        public abstract void Draw(DrawingContext dc);
    }
}
