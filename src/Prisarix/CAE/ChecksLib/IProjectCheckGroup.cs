using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.CAE.ChecksLib;

/// <summary>
/// Группа проверок проекта.
/// </summary>
public interface IProjectCheckGroup
{
    /// <summary>
    /// Получивает проверки проекта.
    /// </summary>
    /// <param name="net">
    /// Подложка, в который выполняется проверка.
    /// </param>
    /// <returns>
    /// Список проверок, относящихся к проекту.
    /// </returns>
    IEnumerable<CaeBaseCheck> GetChecks(IAcadNet net);
}
