using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.SCS
{
    /// <summary>
    /// Сервис по работе с оболочками SCS
    /// </summary>
    public interface IScsShellService :IAppShellResolver
    {
        /// <summary>
        /// Возвращает коллекцию объектов ScsGroupPort, принадлежащих определённой оболочке
        /// </summary>
        new IEnumerable<ScsGroupPort> GetOwnGroupPortList(IScsShell shell);
    }

}
