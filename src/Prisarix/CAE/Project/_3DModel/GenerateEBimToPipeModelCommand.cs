using System;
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
    public sealed class GenerateEBimToPipeModelCommand : ICommand
    {
        private readonly ICaeApplication _caeApplication;

        /// <summary>
        /// A factory rather than an instance, so each Do gets its own send command.
        /// </summary>
        private readonly Func<ISendEBimToPipeCommand> _sendEBimToPipeCommandFactory;

        /// <summary>
        /// Создание объкта команды <see cref="GenerateEBimToPipeModelCommand"/>
        /// </summary>
        /// <param name="caeApplication">AutoCAD</param>
        /// <param name="sendEBimToPipeCommandFactory">Сервис загрузки моедли в E-BIM</param>
        public GenerateEBimToPipeModelCommand(
            ICaeApplication caeApplication, 
            Func<ISendEBimToPipeCommand> sendEBimToPipeCommandFactory)
        {
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
            Guard.ThrowIf.Argument.IsNull(sendEBimToPipeCommandFactory, nameof(sendEBimToPipeCommandFactory));

            _caeApplication = caeApplication;
            _sendEBimToPipeCommandFactory = sendEBimToPipeCommandFactory;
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
            get => _caeApplication.Studio.ActiveDocument.Object;
            set { }
        }

        /// <summary>
        /// Выполнение команды <see cref="GenerateEBimToPipeModelCommand"/>
        /// </summary>
        public void Do()
        {
            // A new command object is created on every run, so no state carries over between
            // sends.
            _sendEBimToPipeCommandFactory.Invoke().SendEBim();
        }
    }
}
