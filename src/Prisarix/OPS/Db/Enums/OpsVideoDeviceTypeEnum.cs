namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of video surveillance device.
/// </summary>
public enum OpsVideoDeviceTypeEnum
{
    Unknown,
    Camera,
    Cesar,
    Commutator,
    IPCamera,
    IPVideoEncoder,
    Monitor,
    Mux,
    NotVideorecorder,
    Other,
    OtherVideoDevice,
    Quadrator,
    Splitter,
    VideoDetectionDevice,
    VideoRecorder
}
