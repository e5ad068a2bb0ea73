/*
 * Shows the structure composer for an object, filtered by a tree item predicate.
 */
using System;
using Prisarix.Studio.Tree;
using Prisarix.Acad;

namespace Prisarix.CAE
{
    public interface IStructureComposeService
    {
        void ShowStructureComposer(IAcadObject obj, Predicate<IItem> filter);
    }

}
