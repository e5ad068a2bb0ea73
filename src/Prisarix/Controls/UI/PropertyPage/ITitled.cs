/*
 * Implementers supply a read-only Title string for display on property pages.
 */
namespace Prisarix.Controls.UI.PropertyPage
{
    public interface ITitled
    {
        string Title { get; }
    }
}
