/*
 * Declares the same six parameterless canal trace commands as IScsTraceManagerReactor. It adds
 * GetRoots, which returns a list of DbKitItem.
 */
using Prisarix.ModuleBase;
using System.Collections.Generic;
using Prisarix.Data;

namespace Prisarix.SCS
{
    public interface IScsCableCanalService2 : ICwComponent, IScsCanalDbLinkService
    {
        void AddCanalTrace();
        void AddCanalTraceFrom();
        void RemCanalFromTrace();
        void AddCanalVTrace();
        void AddCanalToTrace();
        List<DbKitItem> GetRoots();
        void TraceRouteTwoObjects();
    }
}
