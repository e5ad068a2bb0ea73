using Prisarix.ASU.Bridge.Contract;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Журнал запросов внешних программ: по строке на запрос — инструмент,
/// проект и исход.
/// </summary>
public interface IBridgeJournal
{
    /// <summary>
    /// Дописывает в журнал запись о выполненном запросе.
    /// </summary>
    /// <param name="projectFolder">Папка проекта, к которому обращались.</param>
    /// <param name="request">Принятый запрос.</param>
    /// <param name="response">Ответ, который получила внешняя программа.</param>
    void Write(
        string projectFolder,
        BridgeRequest request,
        BridgeResponse response);
}
