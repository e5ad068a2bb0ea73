/*
 * A CAD object that can renumber its own structure elements.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Composer;

public interface IComposeRenumberDevice : IAcadObject
{
    void RenumberStructureElements();
}
