using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;

namespace Prisarix.OPS.Impl.TreeFloatingWindowItems;

/// <summary>
/// Элемент дерева на всплывающей панели управления, отображающей веб-трансляции с IP-камер
/// </summary>
public interface IOpsSecurityCameraTreeFloatingPpItem
{
    /// <summary>
    /// IP-камера
    /// </summary>
    IOpsSecurityCamera SecurityCamera { get; }
}
