/*
 * Returns the group nets of a net, either through BuildNetGroups or through GetNetGroups.
 */
namespace Prisarix.CAE;

using System.Collections.Generic;
using Prisarix.Acad;

public interface IElGroupBuilder
{
    List<ElGroupNet> BuildNetGroups(IAcadNet net);

    List<ElGroupNet> GetNetGroups(IAcadNet net);
}
