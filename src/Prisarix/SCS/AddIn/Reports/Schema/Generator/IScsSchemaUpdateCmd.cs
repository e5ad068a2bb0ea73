using Prisarix.Studio.Core;

namespace Prisarix.SCS.AddIn.Reports.Schema.Generator
{
    /// <summary>
    /// Команда обновления структурной схемы СКС; выполняется студией как обычная команда.
    /// </summary>
    public interface IScsSchemaUpdateCmd : ICommand
    {
    }
}
