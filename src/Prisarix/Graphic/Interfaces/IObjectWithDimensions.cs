/*
 * Width, height and depth an object offers for sizing its graphic.
 */
namespace Prisarix.Graphic.Interfaces
{
    public interface IObjectWithDimensions
    {
        double Width { get; }

        double Height { get; }

        double Depth { get; }
    }
}
