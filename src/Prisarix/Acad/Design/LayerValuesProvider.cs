
namespace Prisarix.Acad.Design
{
    /// <summary>
    ///     Преобразователь свойства объекта Ugo в список имён слоёв
    /// </summary>
    /// <remarks>
    /// Используется в конструкторе рисунков УГО.
    /// </remarks>
    public sealed class LayerValuesProvider : LayerValuesProviderBase<IAcadObject>
    {
        /// <summary>
        /// A null object gives -1, which is then handed to the database setter as the paper id.
        /// </summary>
        protected override int GetPaperId(IAcadObject acadObject)
        {
            if (acadObject == null)
                return -1;

            return acadObject.AcId.paperId;
        }
    }
}
