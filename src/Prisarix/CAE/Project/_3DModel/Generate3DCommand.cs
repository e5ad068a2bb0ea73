using Prisarix.Piping.Common.Module;
using Prisarix.Studio.Core;

namespace Prisarix.CAE.Project._3DModel
{
    /// <summary>
    /// Команда создания 3Д модели
    /// </summary>
    public sealed class Generate3DCommand : ICommand, ICommandNoActivateMainForm
    {
        private readonly IBuildingModelService _buildingModelService;
        private readonly ICaeApplication _caeApplication;

        public Generate3DCommand(IBuildingModelService buildingModelService, ICaeApplication caeApplication)
        {
            _buildingModelService = buildingModelService;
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
                    // The null-conditional covers no active document; the catch covers Studio
                    // access throwing.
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
            // The getter throws NullReferenceException when no document is active; the setter
            // discards any value.
            get => _caeApplication.Studio.ActiveDocument.Object;
            set { }
        }
        
        /// <summary>
        /// Выполнение команды <see cref="Generate3DCommand"/>
        /// </summary>
        public void Do()
        {
            // Generation does not use Target; the service decides what to build.
            _buildingModelService.Generate();
        }
    }
}
