namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Значки редактора. Значки нумеруются с нулевой строки.
/// </summary>
public enum EditorImages
{
    /// <summary>
    /// Delete is 0, so it maps to the first icon row.
    /// </summary>
    Delete,
}
