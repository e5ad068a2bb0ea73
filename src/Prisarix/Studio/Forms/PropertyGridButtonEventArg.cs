using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Data of a click on a property-grid toolbar button: the objects the grid shows and the grid.
    /// </summary>
    public class PropertyGridButtonEventArg : EventArgs
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="objects">Объекты, отображаемые в обозревателе свойств.</param>
        /// <param name="propertyGrid">Обозреватель свойств; null, если кнопка нажата вне его.</param>
        public PropertyGridButtonEventArg(List<object> objects, IPropertyGridControl propertyGrid)
        {
            Objects = objects ?? new List<object>();
            PropertyGrid = propertyGrid;
        }

        /// <summary>
        /// Объекты, отображаемые в обозревателе свойств.
        /// </summary>
        public List<object> Objects { get; }

        /// <summary>
        /// Обозреватель свойств.
        /// </summary>
        public IPropertyGridControl PropertyGrid { get; }

        /// <summary>
        /// The first shown object, or null.
        /// </summary>
        public object SelectedObject => Objects.FirstOrDefault();

        /// <summary>
        /// The first shown object of type <typeparamref name="T"/>, or null.
        /// </summary>
        public T GetFirst<T>() where T : class
        {
            return Objects.OfType<T>().FirstOrDefault();
        }
    }
}
