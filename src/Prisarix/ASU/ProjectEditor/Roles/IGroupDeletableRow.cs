using System.Collections.Immutable;

using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Roles
{
    /// <summary>
    /// Удаляемая строка, которая уже определяет, как ее удалять в группе других строк.
    /// </summary>
    public interface IGroupDeletableRow : IDeletableRow, IProjectRow, IKeyedRow<TreeRowKey>
    {
        /// <summary>
        /// Предлагает вопрос об удалении строки, но получив дополнительные сведения о
        /// том, какие именно еще строки предстоит удалить. Каждая строка знает лучше всех,
        /// как ее удалять, поэтому удаление групп тоже можно делегировать строкам.
        /// </summary>
        string DeleteQuestionWith(ImmutableArray<IDeletableRow> rows);
    }
}
