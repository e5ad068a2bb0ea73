/*
 * Asks the net's object factory for an ScsCableOut on the given paper; a result of any other type
 * becomes null.
 */
using Prisarix.Acad;
using Prisarix.CAE.Composer;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica.Composers;

[Component]
internal sealed class CableOutCreator :
    ICableOutCreatror
{
    public IAcadObject CreateChild(IAcadNet net, int paperId)
    {
        return net.ObjectFactory.CreateDo(typeof(ScsCableOut), paperId) as ScsCableOut;
    }
}
