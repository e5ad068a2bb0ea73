/*
 * Read-only flag telling whether fill transparency is supported.
 */
namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    public interface IFillTransparencySupportProvider
    {
        bool SupportsFillTransparency { get; }
    }
}
