/*
 * Exposes the phase threads an object requires and a call that clears them.
 */
namespace Prisarix.CAE;

using System.Collections.Generic;
using Prisarix.SCS;

public interface IWireThreadObject
{
    List<ElPhaseThread> RequiredPhaseThreads
    {
        get;
    }

    void ClearPhaseThreads();
}
