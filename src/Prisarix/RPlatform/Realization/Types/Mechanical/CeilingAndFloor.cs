using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.General;
using Guard;

namespace Prisarix.RPlatform.Realization.Types.Mechanical
{
    /// <summary> Предоставляет реализацию обёртки для пола. </summary>
    internal sealed class CeilingAndFloor : RevitElement, ICeilingAndFloor
    {
        /// <summary>
        ///     Создаёт экземпляр класса <see cref="CeilingAndFloor" />.
        /// </summary>
        /// <param name="element">Элемент пола.</param>
        public CeilingAndFloor(Autodesk.Revit.DB.Element element) : base(element)
        {
            // Runs after the base constructor, which has already been given the element; a null is
            // reported here rather than earlier.
            ThrowIf.Argument.IsNull(element, nameof(element));
        }
    }
}
