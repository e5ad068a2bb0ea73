/*
 * Exposes the trace and canal commands as parameterless calls; DrawFrom and RemCanalFromTrace each
 * use one of them.
 */
using Prisarix.ModuleBase;

namespace Prisarix.ObjectLib;

public interface IScsTraceManagerReactor : ICwComponent
{
    void AddCanalTrace();
    void AddCanalTraceFrom();
    void AddCanalVTrace();
    void AddCanalToTrace();
    void RemCanalFromTrace();
    void TraceRouteTwoObjects();
}
