/*
 * Lets the user pick a template file through a single-select OpenFileDialog filtered to .dwt and
 * shown over the dialog stack. One dialog instance is kept per selector, so its settings carry
 * over between calls. The dialog reopens after each invalid pick until a valid file is chosen or
 * the user cancels. Cancelling returns the current template unchanged.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using System.IO;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.View;

/// <inheritdoc cref="ITemplateSelector"/>
[Component]
internal sealed class TemplateSelector : ITemplateSelector
{
    /// <summary>
    /// Сервис стека окон
    /// </summary>
    private readonly IDialogStack _dialogStack;

    /// <summary>
    /// Сервис проверки шаблонов
    /// </summary>
    private readonly ITemplateValidationService _templateValidationService;

    /// <summary>
    /// Контроллер окон сообщений
    /// </summary>
    private readonly IMessageBox _messageBox;

    /// <summary>
    /// Диалог выбора файла шаблона
    /// </summary>
    private readonly OpenFileDialog _openFileDialog;

    /// <summary>
    /// Создает новый экземпляр класса <see cref="TemplateSelector"/>
    /// </summary>
    public TemplateSelector(
        IDialogStack dialogStack,
        ITemplateValidationService templateValidationService,
        IMessageBox messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(messageBox);
        Guard.ThrowIf.Argument.IsNull(templateValidationService);
        Guard.ThrowIf.Argument.IsNull(dialogStack);

        _dialogStack = dialogStack;
        _templateValidationService = templateValidationService;
        _messageBox = messageBox;

        _openFileDialog = new OpenFileDialog { Multiselect = false };
        // The filter only narrows the listing; a typed name can still point elsewhere, so every
        // pick is validated below.
        _openFileDialog.Filter = "Файлы шаблона(*.dwt)|*.dwt";
    }

    /// <inheritdoc />
    public string SelectTemplate(
        string currentTemplate)
    {
        Guard.ThrowIf.Argument.IsNull(currentTemplate);

        // The starting folder is set only for a non-blank valid template, because the validator
        // accepts an empty path but it has no directory.
        if (!string.IsNullOrWhiteSpace(currentTemplate)
            && _templateValidationService.IsTemplateValid(currentTemplate))
        {
            var initialDirectory = Path.GetDirectoryName(currentTemplate);
            // GetDirectoryName returns null for a root path, which the guard rejects.
            Guard.ThrowIf.Variable.IsNull(initialDirectory);

            _openFileDialog.InitialDirectory = initialDirectory;
        }

        var selectedTemplate = string.Empty;

        while (string.IsNullOrWhiteSpace(selectedTemplate))
        {
            // Any result other than OK, such as closing the dialog, returns the caller's value, so
            // the current template is kept.
            if (_openFileDialog.ShowDialogOnOwner(_dialogStack) != DialogResult.OK)
            {
                return currentTemplate;
            }

            // After an invalid pick the message is shown and the loop reopens the dialog.
            if (!_templateValidationService.IsTemplateValid(_openFileDialog.FileName))
            {
                ShowErrorMessage();
            }
            else
            {
                // An empty FileName would pass validation, but it leaves selectedTemplate blank,
                // so the loop continues.
                selectedTemplate = _openFileDialog.FileName;
            }
        }

        return selectedTemplate;
    }

    /// <summary>
    /// Отображает окно сообщения об ошибке
    /// </summary>
    private void ShowErrorMessage()
    {
        _messageBox.Show(CaeProjectLocalizationDictionary.ФайлШаблонаДолженИметьРасширениеDwt.GetLocalizedString());
    }
}
