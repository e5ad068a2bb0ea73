using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Roles;

/// <summary>
/// Строка кабельной линии или пролета кабельной линии в дереве.
/// </summary>
public interface ICableLineRow : IProjectRow
{
    /// <summary>
    /// Кабельная линия, если строка относится к линии или к ее пролету.
    /// </summary>
    CableLineKey? CableLine { get; }

    /// <summary>
    /// Пролет кабельной линии, если строка относится к нему.
    /// </summary>
    CableSpanKey? CableSpan { get; }
}
