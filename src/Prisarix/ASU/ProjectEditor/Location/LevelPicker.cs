/*
 * Asks the user for a level to bind a plan to. It shows a modal LevelDialog whose data is a
 * LevelQuestion built from the options and the suggested elevation. The answer is read from the
 * question only when ShowDialog returns true, so cancel or close yields null.
 */
using System.Collections.Immutable;
using System.Windows.Interop;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Вопрос приложения для выбора подуровня: диалог
/// <see cref="LevelDialog"/>, привязанный к окну САПР. Ответ получает
/// вызывающий; при отмене — <see langword="null"/>.
/// </summary>
[Component]
public sealed class LevelPicker : ILevelPicker
{
    readonly IEngProjectService _project;

    public LevelPicker(IEngProjectService project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        _project = project;
    }

    public Prisarix.ObjectLib.Spatial.Model.LevelChoice? Pick(ImmutableArray<LevelOption> levels, double nextElevation)
    {
        var question = new LevelQuestion(
            AsuProjectEditorLocalizationDictionary.ПривязатьПланКУровню,
            levels,
            nextElevation);
        var dialog = new LevelDialog { DataContext = question };
        // Setting the native owner to the CAD window keeps the dialog above it while it is open.
        new WindowInteropHelper(dialog).Owner = _project.GetCadWindowHandle();
        return dialog.ShowDialog() == true ? question.Choice() : null;
    }
}
