using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.General;
using Guard;


namespace Prisarix.RPlatform.Realization.Types.Mechanical
{
    /// <summary>
    ///     Предоставляет реализацию фабрики для создания потолков.
    /// </summary>
    internal sealed class CeilingFactory : ICeilingFactory
    {
        /// <summary>
        ///     Возвращает признак соответствия <paramref name="revitElement" />
        ///     с объектом свойства <see cref="Autodesk.Revit.DB.Ceiling"/>.
        /// </summary>
        /// <param name="revitElement"></param>
        public bool IsSuitable(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            // Ceiling is a subtype of the Revit CeilingAndFloor class, so a ceiling also satisfies
            // the CeilingAndFloor factory test.
            return  ((RevitElement)revitElement).Element is Autodesk.Revit.DB.Ceiling;
        }

        /// <summary>
        ///     Возвращает потолок.
        /// </summary>
        /// <param name="revitElement">Элемент свойства <see cref="Autodesk.Revit.DB.Ceiling"/>.</param>
        public ICeiling Create(IRevitElement revitElement)
        {
            ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            // The element type is not checked here, so callers should call IsSuitable before
            // Create.
            return new Ceiling(((RevitElement)revitElement).Element);
        }
    }
}
