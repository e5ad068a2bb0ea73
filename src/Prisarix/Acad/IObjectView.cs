/*
 * Object view that can update itself and says whether its 2D Ugo is shown.
 */
namespace Prisarix.Acad;

public interface IObjectView : IAcadObject
{
    void UpdateView(bool privateUpdate = false);
    bool Show2DUgo { get; }
}
