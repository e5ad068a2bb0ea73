using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.General;
using Guard;

namespace Prisarix.RPlatform.Realization.Types.Mechanical
{
    /// <summary>
    ///     Предоставляет реализацию обёртки для потолка.
    /// </summary>
    public sealed class Ceiling : RevitElement, ICeiling
    {
        /// <summary>
        ///     Создаёт экземпляр класса <see cref="Ceiling" />.
        /// </summary>
        /// <param name="element">Элемент потолка.</param>
        public Ceiling(Autodesk.Revit.DB.Element element) : base(element)
        {
            // The base constructor runs first, so this check fires only after the base has already
            // received the element.
            ThrowIf.Argument.IsNull(element, nameof(element));
        }
    }
}
