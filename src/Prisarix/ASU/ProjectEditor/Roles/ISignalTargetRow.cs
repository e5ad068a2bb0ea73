using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ASU.Core.ProjectModel.Cables;

namespace Prisarix.ASU.ProjectEditor.Roles;

/// <summary>
/// Строка, которой можно передать сигналы. Строка только знает, куда передать;
/// передача и ее разбор — <see cref="ISignalTarget"/>.
/// </summary>
public interface ISignalTargetRow : IProjectRow
{
    /// <summary>
    /// Получатель сигналов.
    /// </summary>
    ISignalTarget SignalTarget { get; }
}
