using System.Collections.Immutable;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Строка, которую удаляют вместе с другими по общему вопросу.
/// </summary>
public interface IGroupDeletableRow : IDeletableRow
{
    /// <summary>
    /// Спрашивать ли об удалении этой строки вместе со строкой <paramref name="other"/>.
    /// </summary>
    bool AsksWith(IDeletableRow other);

    /// <summary>
    /// Вопрос об удалении группы строк <paramref name="rows"/>.
    /// </summary>
    string DeleteQuestionWith(ImmutableArray<IDeletableRow> rows);
}
