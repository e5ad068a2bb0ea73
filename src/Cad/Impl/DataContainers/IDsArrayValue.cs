/*
 * Extends the untyped value contract with a read-only typed list, so each array value exposes its
 * items as a List<T>.
 */
using Prisarix.Cad.CadDataSerialization;
using System.Collections.Generic;

namespace Cad.Impl.DataContainers;

public interface IDsArrayValue<T> : IDsValue
{
    /// <summary>
    /// Get-only, so callers change the items in the returned list rather than replacing the list
    /// itself.
    /// </summary>
    List<T> Value { get; }
}
