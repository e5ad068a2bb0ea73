/*
 * Fits an object's direction to a trace at a connection point index.
 */
namespace Prisarix.Acad
{
    public interface IFitDirectionToTraceObject
    {
        void FitDirection(AcadTrace tbTrace, int cpInd);
    }
}
