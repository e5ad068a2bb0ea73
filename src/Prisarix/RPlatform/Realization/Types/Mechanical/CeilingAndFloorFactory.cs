using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.General;
using Guard;


namespace Prisarix.RPlatform.Realization.Types.Mechanical
{
    /// <summary>
    ///     Предоставляет реализацию фабрики для создания потолков и полов.
    /// </summary>
    internal sealed class CeilingAndFloorFactory : ICeilingAndFloorFactory
    {
        /// <summary>
        ///     Возвращает признак соответствия <paramref name="revitElement" />
        ///     с объектом свойства <see cref="Autodesk.Revit.DB.CeilingAndFloor"/>.
        /// </summary>
        /// <param name="revitElement"></param>
        public bool IsSuitable(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            // The direct cast throws InvalidCastException for any IRevitElement that is not a
            // RevitElement, so only RevitElement wrappers may be passed.
            return ((RevitElement) revitElement).Element is Autodesk.Revit.DB.CeilingAndFloor;
        }

        /// <summary>
        ///     Возвращает потолок или пол.
        /// </summary>
        /// <param name="revitElement">Элемент свойства <see cref="Autodesk.Revit.DB.CeilingAndFloor"/>.</param>
        public ICeilingAndFloor Create(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            // The element is not rechecked here; callers are expected to have checked IsSuitable
            // first.
            return new CeilingAndFloor(((RevitElement) revitElement).Element);
        }
    }
}
