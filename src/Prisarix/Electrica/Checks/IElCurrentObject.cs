/*
 * Contract joining several object roles with current data. It exposes whether a nominal-current
 * check applies, the nominal value, and GetCurrent, which takes a list of objects to leave out.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Electrica.Checks
{
    public interface IElCurrentObject : IAcadObject, INode, IRefToDb, IItemContainerOwner, IExtensionableObject, IMarkableObject
    {
        bool IsNominalCurrentCheckable { get; }
        double NominalCurrent { get; }
        double GetCurrent(List<IElCurrentObject> ignoreObjects);
    }
}
