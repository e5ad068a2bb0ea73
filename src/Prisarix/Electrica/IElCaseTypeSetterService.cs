/*
 * Declares ShowSetter, with and without a net, and retrieval of ElCaseRow rows for an ElCaseNode.
 */
using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.Electrica;

public interface IElCaseTypeSetterService
{
    void ShowSetter();

    void ShowSetter(IAcadNet net);

    List<ElCaseRow> GetRowsFromNode(ElCaseNode node);
}
