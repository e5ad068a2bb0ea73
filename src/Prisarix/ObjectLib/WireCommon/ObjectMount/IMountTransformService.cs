/*
 * Processes a plane-mounted object and returns its cable canal plane as a double.
 */
using Prisarix.CAE.ObjectMount;

namespace Prisarix.ObjectLib.WireCommon.ObjectMount;

public interface IMountTransformService
{
    void ProcessObject(IPlaneMountObject obj);
    double GetCableCanalPlane(IPlaneMountObject obj);
}
