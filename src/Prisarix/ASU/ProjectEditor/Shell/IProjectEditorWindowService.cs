namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
///     Window service of the project editor.
/// </summary>
public interface IProjectEditorWindowService
{
    /// <summary>
    ///     Shows the project editor window.
    /// </summary>
    void Show();

    /// <summary>
    ///     Closes the project editor window.
    /// </summary>
    void Close();
}
