/*
 * Reports the stretch sizes of an object along X and Y.
 */
namespace Prisarix.Acad
{
    public interface IStretchObject
    {
        double StretchSizeX { get; }
        double StretchSizeY { get; }
    }
}
