using Autodesk.Revit.UI;
using Prisarix.RBim.RPlatform.Application;

namespace Prisarix.RPlatform.Realization.Application
{
    /// <summary>
    /// Окно диалога Revit
    /// </summary>
    public sealed class RevitTaskDialog : IRevitTaskDialog
    {
        /// <summary>
        /// Every setter writes straight through to the wrapped Revit dialog, so it can still be
        /// changed between Show calls.
        /// </summary>
        private readonly TaskDialog _reviTaskDialog;

        /// <summary>
        /// Конструктор
        /// </summary>
        public RevitTaskDialog(TaskDialog taskDialog)
        {
            Guard.ThrowIf.Argument.IsNull(taskDialog, nameof(taskDialog));

            this._reviTaskDialog = taskDialog;
        }

        /// <summary>
        /// Заголовок диалога
        /// </summary>
        public string Title
        {
            set => _reviTaskDialog.Title = value;
        }

        /// <summary>
        /// Основная инструкция
        /// </summary>
        public string MainInstruction
        {
            set => _reviTaskDialog.MainInstruction = value;
        }

        /// <summary>
        /// Основное содержимое диалога
        /// </summary>
        public string MainContent
        {
            set => _reviTaskDialog.MainContent = value;
        }

        /// <summary>
        /// Иконка диалога
        /// </summary>
        public Prisarix.RBim.RPlatform.Application.TaskDialogIcon Icon
        {
            // The platform icon value is assigned directly to the Revit MainIcon property.
            set => _reviTaskDialog.MainIcon = (Autodesk.Revit.UI.TaskDialogIcon)value;
        }

        /// <summary>
        /// Кнопки диалога
        /// </summary>
        public Prisarix.RBim.RPlatform.Application.TaskDialogButtons Buttons
        {
            // The platform button value is assigned directly to Revit's CommonButtons.
            set => _reviTaskDialog.CommonButtons = (TaskDialogCommonButtons)value;
        }

        /// <summary>
        /// Автоматически добавлять префикс "Autodesk Revit 2015-XXX - " 
        /// </summary>
        public bool TitleAutoPrefix
        {
            set => _reviTaskDialog.TitleAutoPrefix = value;
        }

        /// <summary>
        /// Показать окно диалога
        /// </summary>
        public Prisarix.RBim.RPlatform.Application.TaskDialogResult Show()
        {
            // The Revit result is returned directly as the platform's TaskDialogResult type; this
            // blocks until the user closes the dialog.
            return (Prisarix.RBim.RPlatform.Application.TaskDialogResult)_reviTaskDialog.Show();
        }
    }
}
