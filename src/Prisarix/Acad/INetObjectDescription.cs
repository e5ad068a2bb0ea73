/*
 * Returns a text description of a net object.
 */
namespace Prisarix.Acad
{
    public interface INetObjectDescription
    {
        string GetNetObjectDescription();
    }
}
