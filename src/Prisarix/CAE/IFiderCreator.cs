/*
 * Extends a composer child creator so it can create fiders for a net and a paper id, and lets
 * callers set the fider Type.
 */
namespace Prisarix.CAE;

using System;
using Prisarix.Acad;

public interface IFiderCreator : Composer.IComposeChildCreator
{
    CaeFider CreateNewFider(IAcadNet net, int paperId);

    Type FiderType
    {
        get;
        set;
    }
}
