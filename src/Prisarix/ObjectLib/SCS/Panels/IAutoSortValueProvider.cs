using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.Panels
{
    /// <summary>
    /// Провайдер значения <see cref="ScsPanelAutoSortEnum"/> автоматической сортировки панелей.
    /// </summary>
    public interface IAutoSortValueProvider
    {
        /// <summary>
        /// Значение автоматической сортировки.
        /// </summary>
        ScsPanelAutoSortEnum AutoSortValue { get; set; }
    }
}
