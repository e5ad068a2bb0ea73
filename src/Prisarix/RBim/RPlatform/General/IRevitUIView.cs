/*
 * On-screen view handle whose only operation is ZoomToFit.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitUIView
    {
        void ZoomToFit();
    }
}
