/*
 * Read-only flag telling whether an object is a room contour.
 */
namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    public interface BrineRiaRoomContourProvider
    {
        bool IsRoomContour { get; }
    }
}
