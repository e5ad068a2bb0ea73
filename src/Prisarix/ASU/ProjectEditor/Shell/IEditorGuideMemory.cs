namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Память о показанных подсказках.
/// </summary>
public interface IEditorGuideMemory
{
    /// <summary>
    /// Подсказка уже видена.
    /// </summary>
    bool Shown { get; }

    /// <summary>
    /// Запоминает, что подсказка показана.
    /// </summary>
    void RememberShown();
}
