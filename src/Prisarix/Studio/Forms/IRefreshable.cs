/*
 * Contract for any object offering a parameterless, void Refresh method.
 */
namespace Prisarix.Studio.Forms
{
    public interface IRefreshable
    {
        void Refresh();
    }
}
