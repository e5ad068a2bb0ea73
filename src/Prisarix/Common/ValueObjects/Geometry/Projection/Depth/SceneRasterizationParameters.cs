/*
 * Grid size in pixels, plus the basis-space origin and the pixels-per-unit scales that map
 * projected x and y into pixel coordinates.
 */
namespace Prisarix.Common.ValueObjects.Geometry.Projection.Depth;

internal readonly struct SceneRasterizationParameters
{
    public readonly int Width;
    public readonly int Height;
    public readonly float MinX;
    public readonly float MinY;
    public readonly float ScaleX;
    public readonly float ScaleY;

    public SceneRasterizationParameters(int width, int height, float minX, float minY, float scaleX, float scaleY)
    {
        Width = width;
        Height = height;
        MinX = minX;
        MinY = minY;
        ScaleX = scaleX;
        ScaleY = scaleY;
    }
}
