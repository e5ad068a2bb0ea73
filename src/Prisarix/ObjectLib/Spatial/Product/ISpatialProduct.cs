/*
 * Spatial model with a version and a Changed event, accessed only through delegates.
 */
using System;

using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Product;

public interface ISpatialProduct
{
    int Version { get; }
    event EventHandler? Changed;
    /// <summary>
    /// If no result is available, the caller's none value applies, which defaults to default(T).
    /// </summary>
    T Read<T>(Func<SpatialModel, T> read, T none = default);
    bool Write(Func<SpatialModel, bool> edit);
    void ReportCopiesErased(int count);
}
