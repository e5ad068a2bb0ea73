/*
 * Sends each reported exception, after rejecting null, to ExceptionLogger.Log; nothing is
 * rethrown, so the caller continues.
 */
using System;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Передаёт исключения в <see cref="Studio.Utils.ExceptionLogger"/>.
/// </summary>
[Component]
public sealed class EditorFailureReport : IEditorFailureReport
{
    /// <inheritdoc />
    public void Report(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);
        ExceptionLogger.Log(exception);
    }
}
