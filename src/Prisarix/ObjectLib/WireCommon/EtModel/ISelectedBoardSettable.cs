/*
 * Receives the GlobalId values of the boards that are not selected.
 */
using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

public interface ISelectedBoardSettable
{
    void SetSelectedBoard(IReadOnlyList<GlobalId> notSelectedBoardNames);
}
