/*
 * Exposes IFC export as a studio command that is available only while the active document's object
 * is a Dwg3DModel. Do asks the IFC export service for a file. When the service returns a name, the
 * same service opens that file; a null name ends the command with no further action.
 */
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.SelreLio;
using Prisarix.Platform.Licensing;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.CAE.Project._3DModel
{
    /// <summary>
    /// Команда создания 3Д модели
    /// </summary>
    public sealed class GenerateIfcModelCommand : ICommand
    {
        private readonly IGenerateIfcToFileCommand _generateIfcToFileCommand;
        private readonly ICaeApplication _caeApplication;

        public GenerateIfcModelCommand(IGenerateIfcToFileCommand generateIfcToFileCommand,
            ICaeApplication caeApplication)
        {
            Guard.ThrowIf.Argument.IsNull(generateIfcToFileCommand, nameof(generateIfcToFileCommand));
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
            _generateIfcToFileCommand = generateIfcToFileCommand;
            _caeApplication = caeApplication;
        }

        /// <summary>
        /// Проверка на корректность условий, необходимых для работы команды
        /// </summary>
        public bool Supported
        {
            get
            {
                // Any exception raised while reaching the active document counts as unsupported,
                // so this check never throws to the command UI.
                try
                {
                    // The null-conditional operator makes a missing active document yield false as
                    // well.
                    return _caeApplication.Studio.ActiveDocument?.Object is Dwg3DModel;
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
            // Unlike Supported, this getter has no null guard, so it throws when there is no
            // active document. The setter ignores assignments.
            get => _caeApplication.Studio.ActiveDocument.Object;
            set { }
        }

        /// <summary>
        /// Выполнение команды <see cref="GenerateIfcModelCommand"/>
        /// </summary>
        public void Do()
        {
            var fileName = _generateIfcToFileCommand.GenerateIfcToFile();
            // A null name means no file was produced, so nothing is opened.
            if (fileName != null)
            {
                _generateIfcToFileCommand.OpenCreatedFile(fileName);
            }
        }
    }
}
