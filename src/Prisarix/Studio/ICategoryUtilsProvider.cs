/*
 * Declares a single callback for a category change.
 */
namespace Prisarix.Studio
{
    public interface ICategoryUtilsProvider
    {
        void OnCategoryChanged();
    }
}
