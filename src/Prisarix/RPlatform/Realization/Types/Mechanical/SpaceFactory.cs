using Autodesk.Revit.DB.Mechanical;

using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.General;
using Guard;


namespace Prisarix.RPlatform.Realization.Types.Mechanical
{
    /// <summary>
    ///     Предоставляет реализацию фабрики для создания пространств <see cref="ISpace"/>.
    /// </summary>
    internal sealed class SpaceFactory : ISpaceFactory
    {
        /// <summary>
        ///     Возвращает признак соответствия <paramref name="revitElement"/>
        ///     с объектом свойства <see cref="Autodesk.Revit.DB.Mechanical.Space"/>.
        /// </summary>
        /// <param name="revitElement"></param>
        public bool IsSuitable(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            return ((RevitElement)revitElement).Element is Autodesk.Revit.DB.Mechanical.Space;
        }

        /// <summary>
        ///     Возвращает <see cref="ISpace"/>.
        /// </summary>
        /// <param name="revitElement">Элемент свойства <see cref="Autodesk.Revit.DB.Mechanical.Space"/>.</param>
        public ISpace Create(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            return new Space(((RevitElement)revitElement).Element);
        }
    }
}
