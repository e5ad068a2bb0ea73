/*
 * Gives an object access to the net it belongs to.
 */
namespace Prisarix.Acad;

public interface INetObject
{
    IAcadNet Net { get; }
}
