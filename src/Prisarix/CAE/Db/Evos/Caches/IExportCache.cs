/*
 * Gets or adds a Tk-to-Tv dictionary for a publisher and an optional string key.
 */
using Prisarix.CAE.Db.Evos.Interface;
using System.Collections.Generic;

namespace Prisarix.CAE.Db.Evos.Caches
{
    public interface IExportCache
    {
        Dictionary<Tk, Tv> GetOrAdd<Tk,Tv>(IEvosPublisher evosPublisher, string key = "");
    }
}
