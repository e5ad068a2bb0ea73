/*
 * Lets a group build form refresh the state of its buttons on request.
 */
namespace Prisarix.Electrica.GUI;

public interface IGroupBuildUpdateForm
{
    void RefreshButtonState();
}
