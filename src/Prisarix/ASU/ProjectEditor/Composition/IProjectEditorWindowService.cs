/*
 * Shows and closes the editor window. Write passes the model to an edit function that returns
 * bool, and RunWindow passes the model to an action.
 */
using System;
using Prisarix.ASU.Core.ProjectModel;

namespace Prisarix.ASU.ProjectEditor.Composition;

public interface IProjectEditorWindowService
{
    void Show();

    void Close();

    bool Write(Func<AsuProjectModel, bool> edit);

    void RunWindow(Action<AsuProjectModel> window);
}
