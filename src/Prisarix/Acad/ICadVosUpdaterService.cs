/*
 * Updates a whole net through a single method that takes the net.
 */
namespace Prisarix.Acad;

public interface ICadVosUpdaterService
{
    void UpdateNet(IAcadNet net);
}
