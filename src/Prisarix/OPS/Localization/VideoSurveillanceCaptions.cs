namespace Prisarix.OPS.Localization
{
    /// <summary>
    /// Captions of the video surveillance devices: keys of <see cref="ObjectLibOpsLocalizationDictionary"/>.
    /// </summary>
    public static class VideoSurveillanceCaptions
    {
        /// <summary>Name of the video device type.</summary>
        public const ObjectLibOpsLocalizationDictionary OpsVideoDevice = ObjectLibOpsLocalizationDictionary.VideoDevice;

        /// <summary>Number of the control device a video device is connected to.</summary>
        public const ObjectLibOpsLocalizationDictionary ControlDeviceNumber = ObjectLibOpsLocalizationDictionary.ControlDeviceNumber;

        /// <summary>Tab (category) the video devices are listed under.</summary>
        public const ObjectLibOpsLocalizationDictionary VideoSurveillanceTabName = ObjectLibOpsLocalizationDictionary.VideoSurveillanceText;
    }
}
