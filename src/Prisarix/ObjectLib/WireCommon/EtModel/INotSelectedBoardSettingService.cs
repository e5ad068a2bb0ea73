/*
 * Receives tabs through SetTubs and, through Update, the GlobalId values of the boards that are
 * not selected.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Et;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

public interface INotSelectedBoardSettingService
{
    void SetTubs(IReadOnlyList<IEtTab> etTabs);
    void Update(IReadOnlyList<GlobalId> notSelectedBoardNames);
}
