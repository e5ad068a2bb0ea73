using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;

namespace Prisarix.OPS.Module.VideoObservation;

public interface ICameraViewGeometryCalculator
{
    /// <summary>
    /// All values are in metres, as the method names state.
    /// </summary>
    double GetFarthestBorderDistanceInM(IOpsSecurityCamera camera);
    double GetNearestBorderWidthInM(IOpsSecurityCamera camera);

    /// <summary>
    /// Получить ширину границы области видимости камеры дальше от камеры.
    /// Значение возвращается в метрах.
    /// <remarks>Стандартное значение ближнего паспарту видимости</remarks>
    /// </summary>
    double GetFarthestBorderWidthInM(IOpsSecurityCamera camera);

    /// <summary>
    /// Получить расстояние границы области видимости камеры ближе к камере.
    /// Значение возвращается в метрах.
    /// <remarks>Стандартное значение ближнего паспарту видимости</remarks>
    /// </summary>
    double GetNearestBorderDistanceInM(IOpsSecurityCamera camera);

    /// <summary>
    /// The control farthest width is in metres.
    /// </summary>
    double GetControlFarthestWidthInM(IOpsSecurityCamera camera);

    /// <summary>
    /// The horizontal angle is returned in degrees. The ray scanner takes its horizontal angle in
    /// radians, so convert before passing it on.
    /// </summary>
    double GetAlphaHorizontalAngleInDeg(IOpsSecurityCamera camera);
    double GetAlphaVerticalAngleDeg(IOpsSecurityCamera camera);
    /// <summary>
    /// Lower and upper vertical angles are returned separately, in degrees.
    /// </summary>
    double GetAlphaVerticalLowerAngleInDeg(IOpsSecurityCamera camera);
    double GetAlphaVerticalUpperAngleInDeg(IOpsSecurityCamera camera);
}
