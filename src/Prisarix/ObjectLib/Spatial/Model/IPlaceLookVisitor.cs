/*
 * Visitor yielding a T for each of the three place look kinds.
 */
namespace Prisarix.ObjectLib.Spatial.Model;

public interface IPlaceLookVisitor<out T>
{
    T Mark(MarkLook look);
    T Base(BaseLook look);
    T Room(RoomLook look);
}
