/*
 * Creates a child CAD object in a net for the given paper id.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Composer
{
    public interface IComposeChildCreator
    {
        IAcadObject CreateChild(IAcadNet net, int paperId);
    }
}
