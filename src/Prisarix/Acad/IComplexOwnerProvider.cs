/*
 * Provides the complex node that owns an object, through a single property.
 */
namespace Prisarix.Acad;

public interface IComplexOwnerProvider
{
    IAcadNode ComplexOwner { get; }
}
