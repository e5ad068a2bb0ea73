using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.Data;

namespace Prisarix.ASU.Core.ProjectModel.Nodes;

/// <summary>
/// Число приборов данной марки в проекте — для спецификации.
/// </summary>
/// <param name="Device">Марка — справочный прибор.</param>
/// <param name="Count">Сколько приборов этой марки.</param>
public readonly record struct DeviceCount(IDbObject Device, int Count)
{
    /// <summary>
    /// Сворачивает приборы по маркам — виду справочного объекта и его ключу.
    /// </summary>
    public static ImmutableArray<DeviceCount> Of(ImmutableArray<IDbObject> devices) =>
        devices
            .GroupBy(device => new ProjectRowKey(device.GetType(), device.DbId))
            .Select(same => new DeviceCount(same.First(), same.Count()))
            .ToImmutableArray();
}
