/*
 * Contract for an object that exposes its count type as a string.
 */
namespace Prisarix.Data
{
    public interface ISpecEquipCountProvider
    {
        string CountType { get; }
    }
}
