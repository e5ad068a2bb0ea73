/*
 * Exposes what a placeable item carries, with optional body and sign type.
 */
namespace Prisarix.ObjectLib.Spatial.Model;

public interface IPlaceable
{
    SpatialKey Key { get; }
    string Label { get; }
    PlaceLook Look { get; }
    PlaceBody? Body { get; }
    int? SignType { get; }
}
