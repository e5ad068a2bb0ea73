using System.Collections.Immutable;
using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Выбор знака УГО устройства на плане.
/// </summary>
public interface ISignChoice
{
    /// <summary>
    /// Выбор знака УГО устройства на плане.
    /// </summary>
    void ChooseSign(ImmutableArray<SpatialKey> keys);
}
