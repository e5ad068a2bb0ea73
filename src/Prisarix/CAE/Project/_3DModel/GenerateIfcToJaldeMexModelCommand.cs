/*
 * Exports the model as IFC content and uploads it to a JaldeMex project. Do builds an options
 * query from the dialog stack and the exchange client, then passes it to the stream export
 * service. If content comes back, Do adds it to the project named in that query under a wait
 * cursor and reports success in a message box. Supported returns false unconditionally, so Enabled
 * is false as well.
 */
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.IfcTools.JaldeMexConnector;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.CAE.Project._3DModel
{
    /// <summary>
    /// Команда создания 3Д модели
    /// </summary>
    public sealed class GenerateIfcToJaldeMexModelCommand : ICommand
    {
        private readonly IGenerateIfcToStreamCommand _generateIfcToStreamCommand;
        private readonly IJaldeMexExchange _jaldeMexProject;
        private readonly IMessageBox _messageBox;
        private readonly IDialogStack _dialogStack;
        private readonly ICursor _cursor;
        private readonly ICaeApplication _caeApplication;

        /// <summary>
        /// Создание объкта команды <see cref="GenerateIfcToJaldeMexModelCommand"/>
        /// </summary>
        /// <param name="generateIfcToStreamCommand">Сервис загрузки модели в JaldeMex</param>
        /// <param name="jaldeMexProject">Интерфейс проекта JaldeMex</param>
        /// <param name="messageBox">Пользовательские сообщения</param>
        /// <param name="dialogStack">Диалоги в стеке</param>
        /// <param name="cursor">Курсор мыши</param>
        /// <param name="caeApplication">AutoCAD</param>
        public GenerateIfcToJaldeMexModelCommand(IGenerateIfcToStreamCommand generateIfcToStreamCommand,
            IJaldeMexExchange jaldeMexProject,
            IMessageBox messageBox, IDialogStack dialogStack, ICursor cursor, ICaeApplication caeApplication)
        {
            // Each dependency is checked before any field is assigned, so a null argument leaves
            // no partly built command.
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(cursor, nameof(cursor));
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            Guard.ThrowIf.Argument.IsNull(jaldeMexProject, nameof(jaldeMexProject));
            Guard.ThrowIf.Argument.IsNull(generateIfcToStreamCommand, nameof(generateIfcToStreamCommand));
            
            _generateIfcToStreamCommand = generateIfcToStreamCommand;
            _jaldeMexProject = jaldeMexProject;
            _messageBox = messageBox;
            _dialogStack = dialogStack;
            _cursor = cursor;
            _caeApplication = caeApplication;
        }

        /// <summary>
        /// Проверка на корректность условий, необходимых для работы команды
        /// </summary>
        public bool Supported
        {
            get
            {
                try
                {
                    // Both branches return false, and nothing is tried that could throw, so the
                    // command is never enabled through Supported.
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Доступность команды для отображения
        /// </summary>
        public bool IsVisible => true;

        /// <summary>
        /// Доступность команды для выполнения
        /// </summary>
        public bool Enabled => Supported;

        /// <summary>
        /// Цель команды
        /// </summary>
        public object Target
        {
            // Reads the active document without a null check; assignments are ignored.
            get => _caeApplication.Studio.ActiveDocument.Object;
            set { }
        }

        /// <summary>
        /// Выполнение команды <see cref="GenerateIfcToJaldeMexModelCommand"/>
        /// </summary>
        public void Do()
        {
            // The same query instance is read later for ProjectName and FilePath, so the upload
            // targets whatever those hold after the export call.
            var query = new IfcGenerateToJaldeMexExchangeOptionsQuery(_dialogStack,
                _jaldeMexProject);
            var content = _generateIfcToStreamCommand.GenerateIfcToStream(query);
            // Null content means nothing was generated; the command then ends without changing the
            // cursor or calling the exchange.
            if (content == null)
            {
                return;
            }

            // The cursor handle is disposed when the block exits, including when AddFileToProject
            // throws.
            using (_cursor.SetCursor(Cursors.Wait))
            {
                // A false result from AddFileToProject ends the command without any message.
                if (_jaldeMexProject.AddFileToProject(query.ProjectName, query.FilePath, content, "IFC model"))
                {
                    // For example, FilePath "model.ifc" and ProjectName "P1" produce the text "IFC
                    // model 'model.ifc' loaded to 'P1'".
                    _messageBox.Show($"IFC model '{query.FilePath}' loaded to '{query.ProjectName}'", 
                        "JaldeMex Exchange", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }
    }
}
