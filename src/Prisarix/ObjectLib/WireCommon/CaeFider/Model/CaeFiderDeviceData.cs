/*
 * Plain value holder for a device's active and reactive resistance and its type string.
 */
namespace Prisarix.ObjectLib.WireCommon.CaeFider.Model
{
    public struct CaeFiderDeviceData
    {
        public double ActiveResistance { get; set; }

        public double ReactiveResistance { get; set; }

        public string DeviceType { get; set; }
    }
}
