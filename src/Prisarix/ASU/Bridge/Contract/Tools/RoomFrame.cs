/*
 * Holds four doubles, X, Y, Width and Depth, and record equality compares all four.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools
{
    public sealed record RoomFrame(double X, double Y, double Width, double Depth);
}
