using System;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Куда редактор сообщает об ошибках.
/// </summary>
public interface IEditorFailureReport
{
    /// <summary>
    /// Сообщает об ошибке.
    /// </summary>
    void Report(Exception exception);
}
