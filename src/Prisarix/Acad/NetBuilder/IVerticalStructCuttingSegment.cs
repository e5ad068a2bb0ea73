namespace Prisarix.Acad.NetBuilder;

/// <summary>
/// A segment of a vertical structure that cuts through a floor slab; the builder keeps it apart
/// from the ordinary segments between two height levels.
/// </summary>
public interface IVerticalStructCuttingSegment : IVerticalStructSegment
{
}
