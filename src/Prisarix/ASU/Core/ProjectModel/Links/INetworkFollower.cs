namespace Prisarix.ASU.Core.ProjectModel.Links;

/// <summary>
/// Keeps what hangs on the links of the device network in step when the network is rebuilt.
/// </summary>
internal interface INetworkFollower
{
    /// <summary>Follows the change of the network from <paramref name="before"/> to <paramref name="after"/>.</summary>
    void Follow(DeviceNetwork before, DeviceNetwork after);
}
