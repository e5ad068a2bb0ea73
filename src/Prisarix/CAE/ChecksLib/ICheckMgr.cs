using System.Collections.Generic;
using Prisarix.CAE.ChecksLib;

namespace Prisarix.CAE.ChecksLib;

public interface ICheckMgr
{
    /// <summary>
    /// Runs the checks; the flag shows a button to locate errors on the plan.
    /// </summary>
    void DoCheck(IReadOnlyList<CaeBaseCheck> checkList, bool isShowOnPlanBtn);

    /// <summary>
    /// Begins checking the given list without showing the result UI.
    /// </summary>
    void StartChecking(IReadOnlyList<CaeBaseCheck> checkList);
    
    /// <summary>
    /// текущий выделенный тест для запуска. (по нему будет запущена операция анализа)
    /// </summary>
    void CheckingSelected(CaeBaseCheck check);

    /// <summary>
    /// текущий выделенный тест
    /// </summary>
    CaeBaseCheck Selected { get; }

    /// <summary>
    /// Выделенные в дереве обшибки
    /// </summary>
    List<CaeCheckErrorObj> SelectedErrorObjs { set; }
}
