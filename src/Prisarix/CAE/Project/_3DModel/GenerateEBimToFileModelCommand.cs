using Prisarix.CAE.Project.EBim;
using Prisarix.Platform.Licensing;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.CAE.Project._3DModel
{
    /// <summary>
    /// Команда создания 3Д модели
    /// </summary>
    [FullLicenseCommand]
    public sealed class GenerateEBimToFileModelCommand : ICommand
    {
        private readonly ICaeApplication _caeApplication;

        private readonly IGenerateEBimToFileCommand _generateEBimToFileCommand;

        /// <summary>
        /// Создание объкта команды <see cref="GenerateEBimToFileModelCommand"/>
        /// </summary>
        /// <param name="caeApplication">AutoCAD</param>
        /// <param name="generateEBimToFileCommand">Сервис загрузки моедли В E-BIM</param>
        public GenerateEBimToFileModelCommand(ICaeApplication caeApplication, IGenerateEBimToFileCommand generateEBimToFileCommand)
        {
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
            Guard.ThrowIf.Argument.IsNull(generateEBimToFileCommand, nameof(generateEBimToFileCommand));

            _caeApplication = caeApplication;
            _generateEBimToFileCommand = generateEBimToFileCommand;
        }

        /// <summary>
        /// Проверка на корректность условий, необходимых для работы команды
        /// </summary>
        public bool Supported => _caeApplication.Studio.ActiveDocument?.Object is Dwg3DModel;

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
            // The getter throws NullReferenceException when no document is active; the setter
            // discards any value.
            get => _caeApplication.Studio.ActiveDocument.Object;
            set { }
        }

        /// <summary>
        /// Выполнение команды <see cref="GenerateEBimToFileModelCommand"/>
        /// </summary>
        public void Do()
        {
            _generateEBimToFileCommand.GenerateEBimToFile();
        }
    }
}
