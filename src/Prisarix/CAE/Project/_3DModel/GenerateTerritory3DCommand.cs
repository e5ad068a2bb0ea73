using Prisarix.CAE.Module.BuildingModel.AreaHierarchy;
using Prisarix.CAE.Objects;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.CAE.Project._3DModel
{
    /// <summary>
    /// Команда создания 3Д модели района и населенного пункта
    /// </summary>
    public sealed class GenerateTerritory3DCommand : ICommand, ICommandNoActivateMainForm
    {
        private readonly IHierarchy3DGenerationService _generationService;
        private readonly ICaeApplication _caeApplication;
        
        /// <summary>
        /// Создание объекта команды <see cref="GenerateTerritory3DCommand"/>
        /// </summary>
        /// <param name="generationService">Сервис создания модели иерархии территорий</param>
        /// <param name="caeApplication">AutoCAD</param>
        public GenerateTerritory3DCommand(IHierarchy3DGenerationService generationService,
            ICaeApplication caeApplication)
        {
            Guard.ThrowIf.Argument.IsNull(generationService, nameof(generationService));
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
            _generationService = generationService;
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
                    // There is no null-conditional here, so a missing active document throws, and
                    // the catch turns that into false.
                    return _caeApplication.Studio.ActiveDocument.Object is Dwg3DModel;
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
            get => _caeApplication.Studio.ActiveDocument.Object;
            // The setter only rejects null and otherwise discards the value.
            set => Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        }
        
        /// <summary>
        /// Выполнение команды <see cref="GenerateTerritory3DCommand"/>
        /// </summary>
        public void Do()
        {
            // Generation is limited to the active document.
            _generationService.Generate(true);
        }
    }
}
