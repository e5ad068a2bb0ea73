/*
 * Visitor yielding a T for each of the three place body kinds.
 */
namespace Prisarix.ObjectLib.Spatial.Model;

public interface IPlaceBodyVisitor<out T>
{
    T Box(BoxBody body);
    T Graphic(GraphicBody body);
    T Room(RoomBody body);
}
