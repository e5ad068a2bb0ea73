/*
 * Keeps a static list of tabs that can accept a board selection and forwards the unselected boards
 * to each of them. SetTubs replaces the list with those given tabs that implement
 * ISelectedBoardSettable, and Update passes the ids to each one. Because the list is static, every
 * instance of the service shares it.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Et;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

/// <summary>
/// Сервис для журнала кабелей, 
/// </summary>
[Component]
public class NotSelectedBoardSettingService : INotSelectedBoardSettingService
{
    private static readonly List<ISelectedBoardSettable> SelectedBoardSettableTabs =
        new List<ISelectedBoardSettable>();

    public void SetTubs(IReadOnlyList<IEtTab> etTabs)
    {
        // Clearing first makes each call replace the registered tabs instead of adding to them,
        // and an empty input leaves no tabs registered.
        SelectedBoardSettableTabs.Clear();

        foreach (var etTab in etTabs)
        {
            if (etTab is ISelectedBoardSettable selectedBoardSettableTab)
            {
                SelectedBoardSettableTabs.Add(selectedBoardSettableTab);
            }
        }
    }

    /// <summary>
    /// Обновить 
    /// </summary>
    /// <param name="notSelectedBoardNames">Не выбранные щиты</param>
    public void Update(IReadOnlyList<GlobalId> notSelectedBoardNames)
    {
        // Does nothing until SetTubs has registered at least one tab.
        foreach (var table in SelectedBoardSettableTabs)
        {
            table.SetSelectedBoard(notSelectedBoardNames);
        }
    }
}
