/*
 * Exposes the CAD library service through a single read-only property.
 */
namespace Prisarix.Acad
{
    public interface ICadLibService
    {
        ICwCadLibService CadLib { get; }

    }
}
