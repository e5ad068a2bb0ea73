/*
 * Switches and updates 3D views, with an optional net, tracks the current view, and regenerates
 * objects.
 */
using Prisarix.Acad;

namespace Prisarix.CAE
{
    public interface IView3DService
    {
        void ChangeView();
        void UpdateView(IAcadNet net = null);
        ViewsEnum CurrentView { get; set; }
        void RegenWiseObjects();
    }
}
