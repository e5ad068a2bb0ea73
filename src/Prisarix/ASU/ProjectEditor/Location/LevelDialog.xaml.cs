using System.Windows;
using System.Windows.Controls;
using Prisarix.Xceed.Wpf.Toolkit;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Диалог выбора уровня: существующий или новый с именем, отметкой и
/// высотой. Кнопка «ОК» закрывает окно, только если выбор задан; иначе
/// фокус возвращается на имя нового уровня.
/// </summary>
public sealed partial class LevelDialog : Window
{
    public LevelDialog()
    {
        InitializeComponent();
        Loaded += (_, _) => FocusName();
    }

    void OnOk(object e, RoutedEventArgs _)
    {
        if (DataContext is not LevelQuestion question)
        {
            return;
        }
        // Numeric editors may hold typed text not yet pushed to the binding; it is committed
        // first, and a failed commit keeps the dialog open.
        if (question.MakesNew &&
            (!ElevationEditor.CommitInput() || !HeightEditor.CommitInput()))
        {
            return;
        }
        // An incomplete answer, such as an empty name or zero height, keeps the dialog open and
        // returns focus to the name.
        if (question.Choice() is null)
        {
            FocusName();
            return;
        }
        DialogResult = true;
    }

    /// <summary>
    /// Фокус — на имя нового уровня с выделением текста, если поле доступно.
    /// </summary>
    void FocusName()
    {
        // The name box is disabled while an existing level is picked, so focus is moved only when
        // it can take it.
        if (NameBox.IsEnabled)
        {
            NameBox.Focus();
            NameBox.SelectAll();
        }
    }
}
