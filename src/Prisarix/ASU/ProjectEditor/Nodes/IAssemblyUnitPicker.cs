using Prisarix.Data;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Окно выбора сборочного изделия для узла.
/// </summary>
public interface IAssemblyUnitPicker
{
    /// <summary>
    /// Возвращает выбранную запись сборочного изделия.
    /// </summary>
    IDbObject PickAssemblyUnit(IDbObject current);
}
