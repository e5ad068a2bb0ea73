/*
 * Holds the editor's guide tips and whether the guide is shown. ShowCommand and HideCommand set
 * IsShown, whose private setter raises PropertyChanged only on an actual change. ShowFirstTime
 * opens the guide once per memory and records that it did.
 */
using System.ComponentModel;
using System.Windows.Input;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Подсказки, как пользоваться редактором.
/// </summary>
public sealed class EditorGuide : INotifyPropertyChanged
{
    private bool _isShown;

    /// <summary>
    /// Each tip is created once, when the guide is constructed, from a title key and a text key.
    /// </summary>
    public GuideTip Tabs { get; } = GuideTip.Of(
        EditorShellLocalizationDictionary.ПорядокРаботы,
        EditorShellLocalizationDictionary.ПодсказкаВкладок);

    public GuideTip TabCommands { get; } = GuideTip.Of(
        EditorShellLocalizationDictionary.Команды,
        EditorShellLocalizationDictionary.ПодсказкаКоманд);

    public GuideTip Checks { get; } = GuideTip.Of(
        EditorShellLocalizationDictionary.Проверки,
        EditorShellLocalizationDictionary.ПодсказкаПроверок);

    public GuideTip Properties { get; } = GuideTip.Of(
        EditorShellLocalizationDictionary.Свойства,
        EditorShellLocalizationDictionary.ПодсказкаСвойств);

    /// <summary>
    /// Localized once, at construction.
    /// </summary>
    public string Hint { get; } = LocalizationManagerExtension.GetLocalizedString(EditorShellLocalizationDictionary.КакЗакрытьПодсказки);

    public EditorGuide()
    {
        // A null can-execute leaves ShowCommand always available. HideCommand is available only
        // while the guide is shown.
        ShowCommand = new RelayCommand(_ => IsShown = true, null);
        HideCommand = new RelayCommand(_ => IsShown = false, _ => IsShown);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public bool IsShown
    {
        get => _isShown;
        private set
        {
            // Returning on an unchanged value keeps repeated Show or Hide calls from raising extra
            // notifications.
            if (_isShown == value)
            {
                return;
            }

            _isShown = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsShown)));
        }
    }

    public ICommand ShowCommand { get; }

    public ICommand HideCommand { get; }

    /// <summary>
    /// Показывает подсказки, если они ещё ни разу не показывались.
    /// </summary>
    public void ShowFirstTime(IEditorGuideMemory memory)
    {
        Guard.ThrowIf.Argument.IsNull(memory);
        // Once memory reports the guide as shown, later calls do nothing.
        if (memory.Shown)
        {
            return;
        }

        // The guide is shown before RememberShown is called. If remembering throws, the guide
        // stays open but is not recorded as shown.
        IsShown = true;
        memory.RememberShown();
    }
}
